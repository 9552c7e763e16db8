using TORSARA.Options;

namespace TORSARA.WatermarkerUtil
{
    /// <summary>
    /// WatermarkerFactory.CreateUtil picks the implementation from the file extension.
    /// </summary>
    public interface IWatermarker
    {

        /// <summary>
        /// 为文档添加水印
        /// </summary>
        /// <param name="options">水印选项</param>
        /// <returns>操作是否成功</returns>
        bool AddWMRK(WatermarkerOptions options);
    }
}
