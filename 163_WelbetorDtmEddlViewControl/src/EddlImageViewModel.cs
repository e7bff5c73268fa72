/*
 * Shows an image item. Create extracts the item's masks and embedded image bytes. Load then takes
 * the file name from the item's path and looks for that file in a fixed folder under Program
 * Files, the path's own folder and the assembly's folder, in that order. If no file is found, it
 * decodes the embedded bytes instead. The resulting BitmapSource feeds ImageSource, whose pixel
 * size drives ImageDisplayWidth and ImageDisplayHeight for binding, and Upload re-reads the item
 * by ID and repeats the same extraction and loading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Media.Imaging;
using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;
using Welbetor.Dtm.EddlViewControl.Common;
using Welbetor.Dds.Hart;
using System.Windows.Controls;

namespace Welbetor.Dtm.EddlViewControl
{
    public class EddlImageViewModel : EddlImageViewModelBase
    {        
        /// <summary>
        /// Created on first access; it hooks the bound control's Loaded event so the size
        /// notifications fire again once the control is in the tree.
        /// </summary>
        private AttachedBehavior<UserControl> displayVisual;
        private BitmapSource imageSource;
        private IImage imageItem;
        /// <summary>
        /// Copy of the item's embedded bytes, used when no file is found. Upload replaces it only
        /// when the new item carries data, so earlier bytes remain otherwise.
        /// </summary>
        private BINARY_IMAGE imageBinary;
        
        public static Fdt.Dtm.Infrastructure.IEddlBaseItem CreateInstance(Welbetor.Dds.Hart.IItemBaseInformation _item)
        {
            EddlImageViewModel viewModel =  new EddlImageViewModel();
            viewModel.BaseItem = _item;
            return viewModel;
        }

        public AttachedBehavior<UserControl> DisplayVisual
        {
            get 
            {
                if (displayVisual == null)
                {
                    displayVisual = new AttachedBehavior<UserControl>()
                        {
                            OnBinding = (p) => 
                            {
                                // Unbinding removes the same handler, so rebinding does not stack
                                // Loaded subscriptions.
                                p.Loaded += new System.Windows.RoutedEventHandler(this.DisplayVisual_Loaed);                                
                            },
                            OnUnbinding = (p) => 
                            {
                                p.Loaded -= this.DisplayVisual_Loaed;
                            }
                        };
                }
                return displayVisual;
            }
        }

        /// <summary>
        /// Raises the size notifications again after load, so bindings evaluated before the image
        /// was set pick up its pixel size.
        /// </summary>
        private void DisplayVisual_Loaed(object sender, System.Windows.RoutedEventArgs e)
        {
            this.OnPropertyChanged("ImageDisplayWidth");
            this.OnPropertyChanged("ImageDisplayHeight");
        }

        public BitmapSource ImageSource
        {
            get
            {
                return imageSource;
            }
            set
            {
                imageSource = value;
                this.OnPropertyChanged("ImageSource");
                this.OnPropertyChanged("ImageDisplayWidth");
                this.OnPropertyChanged("ImageDisplayHeight");
            }
        }

        /// <summary>
        /// Pixel width of the image, or 1 when none is loaded, so layout still gets a non-zero
        /// size.
        /// </summary>
        public double ImageDisplayWidth
        {
            get
            {
                double width = (ImageSource != null) ? ImageSource.PixelWidth : 1;
                return width;
            }
        }

        public double ImageDisplayHeight
        {
            get
            {
                double height = (ImageSource != null) ? ImageSource.PixelHeight : 1;
                return height;
            }
        }

        public MASKS Masks { get; set; }

        #region Functions

        public EddlImageViewModel()
        {
        }

        public override void Create(ref Fdt.Dtm.Infrastructure.UserInterface.IWpfEddlCommunicateFunction _mainFrame, ref ContentControl _view)
        {
            base.Create(ref _mainFrame, ref _view);

            imageItem = BaseItem as IImage;
            if (imageItem == null)
            {
                throw new ArgumentNullException("IImage");
            }

            if (imageItem.masks != null)
            {
                Masks = new MASKS();
                Masks.attr_avail = imageItem.masks.attr_avail;
            }

            // Bytes are copied only when the entry reports a positive length and has data;
            // otherwise imageBinary stays null, and a missing file then yields no image.
            if (imageItem.entry != null && imageItem.entry.length > 0 && imageItem.entry.data != null)
            {
                imageBinary = new BINARY_IMAGE();
                imageBinary.length = imageItem.entry.length;
                List<byte> data = new List<byte>();
                data.AddRange(imageItem.entry.data);
                imageBinary.data = data.ToArray(); 
            }

            // Loads at once, so the image is ready as soon as Create returns.
            this.Load();
        }

        public override bool Load()
        {
            string imagePath = this.GetImagePath();
            if (File.Exists(imagePath))
            {
                this.LoadImageFromPath(imagePath);
            }
            else
            {
                this.LoadImageFromBinnary(imageBinary);
            }

            return true;
        }

        /// <summary>
        /// Returns the first existing file among the three folders. Returns an empty string when
        /// the item path has no file name or no folder holds the file; Load treats that as missing,
        /// since File.Exists returns false for an empty string.
        /// </summary>
        private string GetImagePath()
        {
            string fileName = this.GetNameFromDDPath();
            if (string.IsNullOrEmpty(fileName))
            {
                return string.Empty;
            }
            //Load from DTMev IMAGE folder
            string imagePath = Path.Combine(this.GetDTMevEVImageFolder(), fileName);
            if (File.Exists(imagePath))
            {
                return imagePath;
            }

            //Load from DD folder
            imagePath = Path.Combine(this.GetDDPathFolder(), fileName);
            if (File.Exists(imagePath))
            {
                return imagePath;
            }

            //Load from Executing folder
            imagePath = Path.Combine(this.GetExecutingFolder(), fileName);
            if (File.Exists(imagePath))
            {
                return imagePath;
            }

            return string.Empty;
        }

        private string GetExecutingFolder()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        private string GetDTMevEVImageFolder()
        {
            string folderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"WELBETOR\DTM\DTMev\EV\Image");
            return folderPath;
        }

        private string GetDDPathFolder()
        {
            // Returns empty when the path cannot be parsed; Path.Combine then yields the bare file
            // name, which is resolved against the current directory.
            try
            {
                return Path.GetDirectoryName(this.imageItem.path);
            }
            catch
            {
                return string.Empty;
            }
        }

        private string GetNameFromDDPath()
        {
            string fileName = Path.GetFileName(this.imageItem.path);
            return fileName;
        }

        private void LoadImageFromPath(string path)
        {
            this.ImageSource = this.ParseFileImage(path);
        }

        private void LoadImageFromBinnary(BINARY_IMAGE binary_image)
        {
            this.ImageSource = this.ParseBinaryImage(binary_image);
        }

        /// <summary>
        /// Any failure while loading the file gives null, which leaves ImageSource empty.
        /// </summary>
        public BitmapSource ParseFileImage(string filePath)
        {
            try
            {
                var bi = new BitmapImage();
                bi.BeginInit();
                bi.UriSource = new Uri(filePath);
                bi.EndInit();

                return bi;
            }
            catch
            {
                return null;
            }
        }

        public BitmapSource ParseBinaryImage(BINARY_IMAGE imageBinary)
        {
            if (imageBinary != null)
            {
                // BitmapCacheOption.OnLoad decodes all pixels before the stream is disposed; only
                // the first frame is returned, so a multi-frame image shows its first frame.
                using (var ms = new MemoryStream(imageBinary.data))
                {
                    var decoder = BitmapDecoder.Create(ms, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
                    return decoder.Frames[0];
                }
            }

            return null;
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        #region - Upload - 

        /// <summary>
        /// Re-reads this item by its ID and repeats Create's work on the result. It replaces
        /// BaseItem, sets Validity to Invalid when validity is 0, copies the masks and bytes, and
        /// reloads the image. A null result leaves everything unchanged, and the method returns
        /// true before the read completes.
        /// </summary>
        public override bool Upload(bool all_parameter = true)
        {
            List<uint> itemIds = new List<uint>();
            itemIds.Add(this.BaseItem.id);

            this.GetItemBaseInformation(itemIds.ToArray(), (baseItems) =>
            {
                if (baseItems == null)
                {
                    return;
                }

                this.BaseItem = baseItems[0];
                this.Validity = this.BaseItem.validity == 0 ? Validations.Invalid : Validations.Valid;

                imageItem = BaseItem as IImage;
                if (imageItem == null)
                {
                    throw new ArgumentNullException("IImage");
                }

                if (imageItem.masks != null)
                {
                    Masks = new MASKS();
                    Masks.attr_avail = imageItem.masks.attr_avail;
                }

                if (imageItem.entry != null && imageItem.entry.length > 0 && imageItem.entry.data != null)
                {
                    imageBinary = new BINARY_IMAGE();
                    imageBinary.length = imageItem.entry.length;
                    List<byte> data = new List<byte>();
                    data.AddRange(imageItem.entry.data);
                    imageBinary.data = data.ToArray();
                }

                string imagePath = this.GetImagePath();
                if (File.Exists(imagePath))
                {
                    this.LoadImageFromPath(imagePath);
                }
                else
                {
                    this.LoadImageFromBinnary(imageBinary);
                }
            });

            return true;

        }
        #endregion

        #endregion
    }
}
