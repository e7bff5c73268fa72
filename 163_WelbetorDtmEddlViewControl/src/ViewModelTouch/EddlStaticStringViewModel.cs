/*
 * Exposes a static string item for display and estimates its size from the text. Each character
 * counts 20 units wide and the height is 20, with 1 by 1 when there is no text. Create stores the
 * base item and calls Load, which only returns true. The size properties are re-raised when the
 * text changes and when the bound control loads.
 */
using System;

using Welbetor.Dds.Hart;
using System.Windows.Controls;
using Welbetor.Dtm.EddlViewControl.Common;
using System.Windows;
using Fdt.Dtm.Infrastructure;

namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    /// <summary>
    /// Static StringのViewModelクラスです。
    /// </summary>
    public class EddlStaticStringViewModel : EddlViewModelBase
    {
        #region 関連付け

        private AttachedBehavior<UserControl> displayVisual;

        public EddlStaticStringViewModel()
        {
        }
        
        #endregion

        #region 生成メソッド

        /// <summary>
        /// 指定した基本DD情報からViewModelを生成します。
        /// </summary>
        /// <param name="_item">基本DD情報。</param>
        /// <returns>引数で指定した基本DD情報に対するViewModel。</returns>
        public static IEddlBaseItem CreateInstance(IItemBaseInformation _item)
        {
            EddlStaticStringViewModel strViewModel = new EddlStaticStringViewModel();
            strViewModel.BaseItem = _item;
            return strViewModel;
        }

        #endregion

        /// <summary>
        /// Built once on first access; the delegates hook and unhook DisplayVisual_Loaed on the
        /// control's Loaded event.
        /// </summary>
        public AttachedBehavior<UserControl> DisplayVisual
        {
            get
            {
                if (this.displayVisual == null)
                {
                    this.displayVisual = new AttachedBehavior<UserControl>()
                    {
                        OnBinding = p => { p.Loaded += DisplayVisual_Loaed; },
                        OnUnbinding = p => { p.Loaded -= DisplayVisual_Loaed; }
                    };
                }
                return this.displayVisual;
            }
        }

        void DisplayVisual_Loaed(object sender, RoutedEventArgs e)
        {
            this.OnPropertyChanged("StaticStringDisplayWidth");
            this.OnPropertyChanged("StaticStringDisplayHeight");
        }

        #region 公開プロパティ

        #region イメージ関連

        private string staticStringSource = null;
        
        /// <summary>
        /// StaticStringSourceを取得もしくは設定します
        /// </summary>
        public string StaticStringSource
        {
            get { return staticStringSource; }
            set 
            {
                // Setting the text also notifies both size properties, since they are computed
                // from it.
                this.staticStringSource = value;
                this.OnPropertyChanged("StaticStringSource");
                this.OnPropertyChanged("StaticStringDisplayWidth");
                this.OnPropertyChanged("StaticStringDisplayHeight");
            }
        }

        public double StaticStringDisplayWidth
        {
            get
            {
                // Example: a five-character text gives 5 * 20 = 100 wide, with the height at 20.
                return StaticStringSource != null ? StaticStringSource.Length *20 : 1;
            }
        }
        public double StaticStringDisplayHeight
        {
            get
            {
                return StaticStringSource != null ?20 : 1;
            }
        }

        #endregion

        #endregion

        #region ViewModelクラスのメソッド

        private IItemBaseInformation staticStringItem = null;
        /// <summary>
        /// Createメソッドです。
        /// </summary>
        /// <param name="_mainFrame">MainFrame。</param>
        /// <param name="_view">このViewModelにバインディングされたView。</param>
        public override void Create(ref Fdt.Dtm.Infrastructure.UserInterface.IWpfEddlCommunicateFunction _mainFrame, ref System.Windows.Controls.ContentControl _view)
        {
            base.Create(ref _mainFrame, ref _view);
            this.staticStringItem = BaseItem;
            // No type check is made; any non-null base item is accepted.
            if (this.staticStringItem == null)
            {
                throw new ArgumentNullException("IStaticString");
            }
            
            this.Load();
        }

        /// <summary>
        /// StaticStringを初期化します。
        /// </summary>
        public override bool Load()
        {
           // Nothing is read from the item here; it returns true in every case.
           return true;
        }

       
        #endregion

        #region
        #region IDisposable メンバー

        /// <summary>
        /// リソースの解放を行います。
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }

        #endregion

        #endregion
    }
}
