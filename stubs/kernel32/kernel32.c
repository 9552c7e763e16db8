/*
 * Stand-in for Windows' kernel32 under Mono, which has none: only GetTempFileName, which
 * TORSARA's NativeMethods calls (CharSet.Unicode, so its strings are UTF-16).
 *
 * As on Windows: in the directory given, the name is up to three characters of the prefix,
 * a hexadecimal number and ".TMP"; the full path goes into the caller's buffer and the number
 * is returned. A unique of 0 picks a number whose file does not exist yet and creates that
 * file empty. Returns 0 on failure. The Windows separator '\' is taken as '/'.
 */
#include <errno.h>
#include <fcntl.h>
#include <iconv.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

#if __BYTE_ORDER__ == __ORDER_BIG_ENDIAN__
#define UTF16 "UTF-16BE"
#else
#define UTF16 "UTF-16LE"
#endif

#define MAX_PATH 260

static size_t utf16_length(const uint16_t *text)
{
    size_t length = 0;
    while (text[length])
        length++;
    return length;
}

/* Converts between UTF-8 and UTF-16; out_size in bytes, the result ends with a zero unit. */
static int convert(const char *to, const char *from, const void *in, size_t in_size, void *out, size_t out_size, size_t unit)
{
    iconv_t cd = iconv_open(to, from);
    char *in_ptr = (char *)in, *out_ptr = out;
    size_t out_left = out_size - unit;
    if (cd == (iconv_t)-1)
        return -1;
    size_t rc = iconv(cd, &in_ptr, &in_size, &out_ptr, &out_left);
    iconv_close(cd);
    if (rc == (size_t)-1)
        return -1;
    memset(out_ptr, 0, unit);
    return 0;
}

unsigned int GetTempFileName(const uint16_t *path_name, const uint16_t *prefix_string, unsigned int unique, uint16_t *temp_file_name)
{
    char dir[4 * MAX_PATH], prefix[16], path[4 * MAX_PATH + 32];
    uint16_t prefix3[4] = {0};
    size_t prefix_length = utf16_length(prefix_string);

    memcpy(prefix3, prefix_string, (prefix_length < 3 ? prefix_length : 3) * sizeof(uint16_t));
    if (convert("UTF-8", UTF16, path_name, utf16_length(path_name) * 2, dir, sizeof dir, 1) < 0
        || convert("UTF-8", UTF16, prefix3, utf16_length(prefix3) * 2, prefix, sizeof prefix, 1) < 0)
        return 0;
    for (char *c = dir; *c; c++)
        if (*c == '\\')
            *c = '/';
    size_t dir_length = strlen(dir);
    while (dir_length > 0 && dir[dir_length - 1] == '/')
        dir[--dir_length] = '\0';

    unsigned int number = unique, seed = (unsigned int)time(NULL) ^ (unsigned int)getpid();
    for (unsigned int tries = 0;; tries++)
    {
        if (!unique)
        {
            if (tries == 0xFFFF)
                return 0;
            number = (seed + tries) % 0xFFFF + 1;
        }
        snprintf(path, sizeof path, "%s/%s%X.TMP", dir, prefix, number);
        if (unique)
            break;
        int fd = open(path, O_CREAT | O_EXCL | O_WRONLY, 0644);
        if (fd >= 0)
        {
            close(fd);
            break;
        }
        if (errno != EEXIST)
            return 0;
    }
    if (convert(UTF16, "UTF-8", path, strlen(path), temp_file_name, MAX_PATH * 2, 2) < 0)
        return 0;
    return number;
}
