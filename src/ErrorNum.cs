/*
 * Service error codes; GetErrorCode returns them as 0, 1 and 2.
 */
namespace TORSARA
{
    /// <summary>
    /// 错误代码
    /// </summary>
    internal enum ErrorNum
    {
        NONE,
        INITERROR,
        OPERATIONERROR,
    }
}
