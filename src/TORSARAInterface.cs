using System;
using System.Runtime.InteropServices;
using TORSARA.Model;
using System.Drawing.Text;
using TORSARA.Options;
namespace TORSARA
{
    /// <summary>
    /// 添加水印服务接口
    /// </summary>
    [ComVisible(true)]
    [Guid("3C16C7CA-EC0C-4395-8943-FFCDC3BFEEED")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface TORSARAInterface
    {
        /// <summary>
        /// 初始化添加水印组件license
        /// </summary>
        [DispId(1)]
        bool InitLicense();

        /// <summary>
        /// 为文件添加水印
        /// </summary>
        /// <param name="sourceFile">原文件名，用绝对路径</param>
        /// <returns>操作是否成功</returns>
        [DispId(2)]
        bool AddWatermark(string sourceFile);

        /// <summary>
        /// 设置水印颜色，若不设置，则默认为灰色
        /// 颜色指定方法：
        /// 红色：0xFF0000  HTML:#FF0000
        /// 绿色：0xFF00    HTML:#00FF00
        /// 蓝色：0xFF  HTML:#0000FF
        /// 白色：0xFFFFFF  HTML:#FFFFFF
        /// 黑色：0X0   HTML:#000000
        /// </summary>
        /// <param name="color">水印颜色</param>
        [DispId(3)]
        void SetColor(int color);

        /// <summary>
        /// 设置水印字体大小。若不设置，则字体大小自适应
        /// </summary>
        /// <param name="size">字体大小</param>
        [DispId(4)]
        void SetSize(int size);

        /// <summary>
        /// 设置水印文字。必须设置
        /// </summary>
        /// <param name="text">水印文字</param>
        [DispId(5)]
        void SetText(string text);

        /// <summary>
        /// 设置水印字体，默认为操作系统默认字体
        /// </summary>
        /// <param name="font">字体名称</param>
        [DispId(6)]
        void SetFont(string font);

        /// <summary>
        /// 设置水印位置，可设置9个点
        /// </summary>
        /// <param name="location">整数1-9</param>
        [DispId(7)]
        void SetLocation(int location);

        /// <summary>
        /// 设置水印方向，可设置为1-359为旋转方向
        /// </summary>
        /// <param name="angle">旋转方向</param>
        [DispId(8)]
        void SetDirection(int angle);


         /// <summary>
        /// 设置字体样式
        /// </summary>
        /// <param name="style">字体类型， 1为常规，2为粗体，3为斜体，4为粗斜体</param>
        [DispId(9)]
        void SetFontStyle(int style);

        /// <summary>
        /// 获取错误码
        /// </summary>
        /// <returns>返回水印错误码</returns>
        [DispId(10)]
        int GetErrorCode();

        /// <summary>
        /// 获取错误描述
        /// </summary>
        /// <returns>返回错误描述</returns>
        [DispId(11)]
        string GetErrorDescription();

        /// <summary>
        /// 在水印文本前添加日期
        /// </summary>
        /// <param name="dateStamp">是否拼接日期</param>
        [DispId(12)]
        void SetDateStamp(bool dateStamp);

        /// <summary>
        /// 在水印文本后添加时间
        /// </summary>
        /// <param name="timeStamp">是否拼接时间</param>
        [DispId(13)]
        void SetTimeStamp(bool timeStamp);

        /// <summary>
        /// 设置水印文本透明度
        /// </summary>
        /// <param name="opacity">透明度</param>
        [DispId(14)]
        void SetOpacity(int opacity);

        
    }
}
