/*
 * Shows a device-description image item as a WPF bitmap. Create casts the base item to IImage,
 * copies its mask and its embedded image bytes, then calls Load. Load looks for a file named after
 * the item's path in three folders in turn and otherwise decodes the embedded bytes. The
 * ImageSource setter notifies the size properties, and a Loaded handler on the bound control
 * raises them again. Upload re-reads the item by id, repeats the same steps on the fresh data and
 * reloads the image.
 */
using System;
using System.Linq;
using System.Windows.Media.Imaging;

using Welbetor.Dds.Hart;
using System.Windows.Controls;
using System.Windows;
using System.IO;
using Welbetor.Dtm.EddlViewControl.Common;
using System.Reflection;
using System.Collections.Generic;
using System.Windows.Media;
using Fdt.Dtm.Infrastructure;

namespace Welbetor.Dtm.EddlViewControl.ViewModelTouch
{
    /// <summary>
    /// ImageのViewModelクラスです。
    /// </summary>
    public class EddlImageViewModel : EddlImageViewModelBase
    {
        #region 関連付け

        private AttachedBehavior<UserControl> displayVisual;

        public EddlImageViewModel()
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
            EddlImageViewModel imgViewModel = new EddlImageViewModel();
            imgViewModel.BaseItem = _item;
            return imgViewModel;
        }

        #endregion

        /// <summary>
        /// Created once on first access; the binding and unbinding delegates add and remove
        /// DisplayVisual_Loaed on the control's Loaded event, so the size properties are re-raised
        /// when the view loads.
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
            this.OnPropertyChanged("ImageDisplayWidth");
            this.OnPropertyChanged("ImageDisplayHeight");
        }

        #region 公開プロパティ

        #region イメージ関連

        private BitmapSource imageSource = null;
        
        /// <summary>
        /// Imageを取得もしくは設定します
        /// </summary>
        public BitmapSource ImageSource
        {
            get { return imageSource; }
            set 
            {
                // Setting the image also notifies both display sizes, since they are derived from
                // it.
                this.imageSource = value;
                this.OnPropertyChanged("ImageSource");
                this.OnPropertyChanged("ImageDisplayWidth");
                this.OnPropertyChanged("ImageDisplayHeight");
            }
        }

        public double ImageDisplayWidth
        {
            get
            {
                // Pixel size of the image, for example 640 and 480 for a 640x480 bitmap, and 1
                // when there is no image.
                return ImageSource != null ? ImageSource.PixelWidth : 1;
            }
        }
        public double ImageDisplayHeight
        {
            get
            {
                return ImageSource != null ? ImageSource.PixelHeight : 1;
            }
        }
        public MASKS Masks
        {
            get;
            set;
        }
        #endregion

        #endregion

        #region ViewModelクラスのメソッド

        private IImage imageItem = null;
        private BINARY_IMAGE imageBinary = null;

        /// <summary>
        /// Createメソッドです。
        /// </summary>
        /// <param name="_mainFrame">MainFrame。</param>
        /// <param name="_view">このViewModelにバインディングされたView。</param>
        public override void Create(ref Fdt.Dtm.Infrastructure.UserInterface.IWpfEddlCommunicateFunction _mainFrame, ref System.Windows.Controls.ContentControl _view)
        {
            base.Create(ref _mainFrame, ref _view);
            this.imageItem = this.BaseItem as IImage;
            if (this.imageItem == null)
            {
                throw new ArgumentNullException("IImage");
            }

            if (this.imageItem.masks != null)
            {
                this.Masks = new MASKS();
                // Only attr_avail is carried over; when the item has no mask, Masks keeps its
                // prior value.
                this.Masks.attr_avail = this.imageItem.masks.attr_avail;
            }

            // The embedded bytes are copied only when entry exists, has a positive length and has
            // data; otherwise imageBinary keeps its prior value and may be null.
            if (imageItem.entry != null && imageItem.entry.length > 0 && imageItem.entry.data != null)
            {
                imageBinary = new BINARY_IMAGE();
                imageBinary.length = imageItem.entry.length;
                List<byte> data = new List<byte>();
                data.AddRange(imageItem.entry.data);
                imageBinary.data = data.ToArray();
            }
            
            this.Load();
        }

        /// <summary>
        /// Imageを初期化します。
        /// </summary>
        public override bool Load()
        {
            // A file found on disk takes precedence over the embedded bytes; an empty path fails
            // File.Exists and falls through to the binary.
            var path = GetImagePath();
            if (File.Exists(path))
            {
                LoadImageFromPath(path);
            }
            else
            {
                LoadImageFromBinnary(imageBinary);
            }
            return true;
        }

        /// <summary>
        /// Search order is the fixed image folder under Program Files, then the folder of the
        /// item's path, then the folder of this assembly; the first existing file wins.
        /// </summary>
        private string GetImagePath()
        {
            var imageName = GetNameFromDDPath();
            if (string.IsNullOrEmpty(imageName))
            {
                return string.Empty;
            }
            // product EV/Image Folder
            var path = Path.Combine(GetDTMevEVImageFolder(), imageName);
            if (File.Exists(path))
            {
                return path;
            }

            // DDPath Folder
            path = Path.Combine(GetDDPathFolder(), imageName);
            if (File.Exists(path))
            {
                return path;
            }

            // Executing Folder
            path = Path.Combine(GetExecutingFolder(), imageName);
            if (File.Exists(path))
            {
                return path;
            }

            return string.Empty;
        }

        private string GetExecutingFolder()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        private string GetDTMevEVImageFolder()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"WELBETOR\DTM\DTMev\EV\Image");
        }

        private string GetDDPathFolder()
        {
            try
            {
                // Any exception from GetDirectoryName yields an empty folder, so Path.Combine
                // returns the bare file name, which File.Exists resolves against the current
                // directory.
                return Path.GetDirectoryName(this.imageItem.path);
            }
            catch
            {
                return string.Empty;
            }
        }

        private string GetNameFromDDPath()
        {
            // Only the file name part of the item's path is used for the search; a null path gives
            // null, and GetImagePath then returns an empty string.
            return Path.GetFileName(this.imageItem.path);
        }

        private void LoadImageFromPath(string path)
        {
            this.ImageSource = ParseFileImage(path);
        }

        private void LoadImageFromBinnary(BINARY_IMAGE binary_image)
        {
            this.ImageSource = ParseBinaryImage(binary_image);
        }

        public BitmapSource ParseFileImage(string filePath)
        {
            BitmapImage bmimg = new BitmapImage();
            try
            {
                bmimg.BeginInit();
                bmimg.UriSource = new Uri(filePath);
                bmimg.EndInit();
            }
            catch
            {
                // A load error gives null, which leaves the image empty and both sizes at 1.
                return null;
            }
            return bmimg;
        }

        public BitmapSource ParseBinaryImage(BINARY_IMAGE imageBinary)
        {
            if (imageBinary != null)
            {
                using (MemoryStream ms = new MemoryStream(imageBinary.data))
                {
                    // OnLoad decodes the whole stream now, so the bitmap stays usable after the
                    // MemoryStream is disposed; only the first frame is used.
                    BitmapDecoder bimg = BitmapDecoder.Create(ms, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
                    return bimg.Frames[0];
                }
            }
            return null;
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
        #region 内容更新

       public override bool Upload(bool all_parameter = true)
        {
            // Re-reads this item by its own id and rebuilds from the first returned entry.
            List<uint> ids = new List<uint>();
            ids.Add(this.BaseItem.id);
            this.GetItemBaseInformation(ids.ToArray(), new Action<IItemBaseInformation[]>((baseItems) =>
                                        {
                                            if (baseItems == null)
                                            {
                                                return;
                                            }
                                            this.BaseItem = baseItems[0];
                                            // A validity of 0 maps to Validations value 0, and any
                                            // other value maps to 1.
                                            this.Validity = (Validations) (this.BaseItem.validity == 0 ? 0 : 1);
                                            this.imageItem = this.BaseItem as IImage;
                                            if (this.imageItem == null)
                                            {
                                                throw new ArgumentNullException("IImage");
                                            }

                                            if (this.imageItem.masks != null)
                                            {
                                                this.Masks = new MASKS();
                                                this.Masks.attr_avail = this.imageItem.masks.attr_avail;
                                            }

                                            if (imageItem.entry != null && imageItem.entry.length > 0 && imageItem.entry.data != null)
                                            {
                                                imageBinary = new BINARY_IMAGE();
                                                imageBinary.length = imageItem.entry.length;
                                                List<byte> data = new List<byte>();
                                                data.AddRange(imageItem.entry.data);
                                                imageBinary.data = data.ToArray();
                                            }

                                            var path = GetImagePath();
                                            if (File.Exists(path))
                                            {
                                                LoadImageFromPath(path);
                                            }
                                            else
                                            {
                                                LoadImageFromBinnary(imageBinary);
                                            }
                                             
                                        }));
           // Returns true whether or not the callback has run.
           return true;
        }
        #endregion
    }
}
