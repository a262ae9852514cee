using System.Windows.Forms;

namespace Garveren.Fenvazo.Controls
{
    /// <summary>
    /// 带有名称信息的内部使用的数据对象项的接口
    /// </summary>
    /// <remarks>
    /// 该接口主要用于显示类无关的数据结构传递，在需要传递自定义数据的时候可以通过实现该接口来完成
    /// </remarks>
    public interface IQuickObject
    {
        /// <summary>
        /// 该数据对象进行内部索引的名称
        /// </summary>
        string Name { get; }
    }
}
