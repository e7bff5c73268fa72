using System.Windows;
using System.Windows.Controls;
using WPF.MVVM.Componets;


using System.Windows.Threading;


namespace Welbetor.IA.DRS.UI.ViewModel.Pages
{   
    /// <summary>
    /// TANK形状Viewモデルの基本クラス
    /// </summary>
    public abstract class TankShapeBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        protected TankShapeBase()
        {
        }

        /// <summary>
        /// Tank形状
        /// </summary>
        public abstract Datatypes.DataTypes.BodyShapes Shape { get; }
    }
}
