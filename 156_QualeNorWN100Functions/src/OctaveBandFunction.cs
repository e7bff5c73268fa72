/*
 * Supplies the octave-band analysis Advanced UI by loading a view and view model from a plugin DLL
 * kept in a per-revision folder. The host should call IsSupport first, because it stores the
 * device revision that GetQualeNorModulePath puts into the folder path. CreateQualeNorWindow then
 * calls GetView, which builds both types by reflection and binds them. GetView also hands the view
 * model a new AdvancedFunctionAdaptor, which the base class later uses to forward close and
 * online-state events.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using QualeNor.WN100.Interface;
using QualeNor.WN100.Functions.Common;

namespace QualeNor.WN100.Functions
{
    /// <summary>
    /// WN100 オクターブバンド分析AdvancedUI機能実装クラス
    /// </summary>
    public class OctaveBandFunction : QualeNorFunctionBase
    {
        /// <summary>
        /// Advanced UIの機能ID
        /// </summary>
        override protected uint FunctionId
        {
            get{return DeviceSettingsConst.FunctionIdOctaveBand;}
        }

        /// <summary>
        /// 表示するAdevanced UIのアセンブリ名
        /// </summary>
        override protected string AssemblyName
        {
            get { return DeviceSettingsConst.AssemblyNameOctaveBand; }
        }

        /// <summary>
        /// 表示するAdevanced UIのViewModelの名前空間付きの型名
        /// </summary>
        override protected string ViewModelTypeName
        {
            get { return DeviceSettingsConst.ViewModelOctaveBand; }
        }

        /// <summary>
        /// 表示するAdevanced UIの名前空間付きの型名
        /// </summary>
        override protected string ViewTypeName
        {
            get { return DeviceSettingsConst.ViewTypeNameOctaveBand; }
        }

        /// <summary>
        /// 表示するAdevanced UIのアドレスを提供するメソッド
        /// </summary>
        /// <returns></returns>
        override protected string GetQualeNorModulePath()
        {
            // Builds the revision folder: with device type 0x3000 and revision 1, X4 and X2 give
            // <assembly dir>\<vendor code>\3000\01.
            return DevicePathUtility.GetDeviceRevisionDir(DevicePathUtility.GetWelbetorCode(), DeviceTypeID.ToString("X4"), Revision.ToString("X2"));
        }

        /// <summary>
        /// 表示するAdvancedUIを提供するメソッド
        /// </summary>
        /// <returns></returns>
        override protected UserControl GetView()
        {
            // Path of the plugin DLL inside that folder. If the file is absent, nothing is loaded
            // and null is returned.
            string yukidebadir = Path.Combine(GetQualeNorModulePath(), AssemblyName);
            UserControl ret = null;

            if (File.Exists(yukidebadir))
            {
                // Each type is built from its first public constructor with no arguments, so that
                // constructor must take none. FunctionAdaptor is replaced each time this block
                // reaches it, so later events reach only the newest view model.
                try
                {
                    //Assembyの読み込み
                    Assembly assembly = Assembly.LoadFrom(yukidebadir);
                    //UserControlの生成
                    ret = assembly.GetType(ViewTypeName).GetConstructors()[0].Invoke(null) as UserControl;
                    //ViewModelの生成
                    object viewModel = assembly.GetType(ViewModelTypeName).GetConstructors()[0].Invoke(null);
                    //Viewに対するViewModelのバインディング
                    ret.DataContext = viewModel;
                    //AdaptorにInterfaceを登録する
                    FunctionAdaptor = new AdvancedFunctionAdaptor();
                    //ViewModelのInitializeメソッドに対して呼び出す
                    viewModel.GetType().GetMethod("Initialize", new Type[] { typeof(IFunctionAdaptor) }).Invoke(viewModel, new object[] { FunctionAdaptor });
                }
                catch (Exception)
                {

                }
            }
            
            return ret;
        }
    }
}
