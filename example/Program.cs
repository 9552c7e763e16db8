/*
 * Reads a file path, watermark text and optional location and angle from the command line, sets
 * them on a TORSARAService, then adds the watermark to the file. Exit code 2 means usage, 1 means
 * the watermark failed, and 0 means success.
 */
using System;
using TORSARA;

namespace TORSARAExample
{
    /// <summary>
    /// 以COM客户端的方式调用添加水印组件：FILE TEXT [LOCATION] [ANGLE]
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: TORSARAExample FILE TEXT [LOCATION 1-9] [ANGLE]");
                return 2;
            }

            TORSARAInterface service = new TORSARAService();
            // A failed license check is only printed, and the run still goes on to AddWatermark.
            bool licensed = service.InitLicense();
            Console.WriteLine("InitLicense: " + licensed + (licensed ? "" : " (" + service.GetErrorDescription() + ")"));

            service.SetText(args[1]);
            if (args.Length > 2)
            {
                // int.Parse throws on non-numeric input, so a bad LOCATION or ANGLE argument ends
                // the run with an unhandled exception.
                service.SetLocation(int.Parse(args[2]));
            }
            if (args.Length > 3)
            {
                service.SetDirection(int.Parse(args[3]));
            }

            bool added = service.AddWatermark(args[0]);
            Console.WriteLine("AddWatermark: " + added);
            // The error code and description are read right after the failed call.
            if (!added)
            {
                Console.WriteLine("Error " + service.GetErrorCode() + ": " + service.GetErrorDescription());
                return 1;
            }
            return 0;
        }
    }
}
