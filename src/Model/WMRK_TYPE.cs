namespace TORSARA.Model
{
    /// <summary>
    /// Members are numbered implicitly, so IMAGE is 0 and the default.
    /// </summary>
    public enum WMRK_TYPE
    {
         IMAGE,//图像类型
        PDF//PDF类型
    }
}
