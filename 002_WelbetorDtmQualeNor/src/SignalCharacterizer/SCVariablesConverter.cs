/*
 * Two WPF value converters bind view elements to one entry of a string-keyed dictionary of
 * variable view models, and the converter parameter picks the entry. Convert stores the bound
 * dictionary in the converter. SCDataConverter's ConvertBack looks the key up in that stored
 * dictionary, so a Convert call must come first. Edits are written into the view model, and the
 * dictionary itself is handed back to the source.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows;
using Welbetor.Dtm.QualeNor.SignalCharacterizer;
using System.Text;

namespace Welbetor.Dtm.QualeNor.SignalCharacterizer
{
    public class SCEditIconConverter : IValueConverter
    {
        //個別のバインドデータにアクセスするためのリストを格納
        private Dictionary<string, EddlVariableViewModelBase> list;

        public Dictionary<string, EddlVariableViewModelBase> List
        {
            get { return list; }
            set { list = value; }
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            list = value as Dictionary<String, EddlVariableViewModelBase>;
            // A key missing from the dictionary throws KeyNotFoundException, and a value that is
            // not such a dictionary leaves list null.
            EddlVariableViewModelBase viewModel = list[parameter.ToString()];
            System.Windows.Media.ImageSource icon = viewModel.EditIcon;
            return viewModel.EditIcon;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    public class SCDataConverter : IValueConverter
    {
        //個別のバインドデータにアクセスするためのリストを格納
        private Dictionary<string, EddlVariableViewModelBase> list;

        public Dictionary<string, EddlVariableViewModelBase> List
        {
            get { return list; }
            set { list = value; }
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            list = value as Dictionary<String, EddlVariableViewModelBase>;
            EddlVariableViewModelBase viewModel = list[parameter.ToString()];

            // Enumerated variables show their numeric enum value, and every other type shows its
            // display string.
            if(viewModel.Type_size.type == (int)Welbetor.Dds.Hart.ValueType.ENUMERATED)
            {
                return viewModel.DisplayValueEnum;
            }
            else
            {
                return viewModel.DisplayValue;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // view(xaml)からのリターン
            string key = parameter.ToString();
            // Uses the dictionary cached by the last Convert call, not the value coming back from
            // the view.
            EddlVariableViewModelBase viewModel = list[key];

            if(viewModel.Type_size.type == (int)Welbetor.Dds.Hart.ValueType.ENUMERATED)
            {
                //CheckValidationに値を渡す
                viewModel.CheckValidation((uint)uint.Parse(value.ToString()));
                viewModel.DisplayValueEnum = (uint)uint.Parse(value.ToString());
            }
            else if(viewModel.Type_size.type == (int)Welbetor.Dds.Hart.ValueType.FLOAT)
            {
                float ans_float;
                string setVal = value.ToString();
                viewModel.CheckValidation(setVal);
                // Validation sees any text, but the display string is replaced only when that text
                // parses as a float.
                if (float.TryParse(setVal, out ans_float))
                {
                    viewModel.DisplayValue = setVal;
                }
            }
            else//ここに来るのはUNSIGNED, INTEGERのみ、表示形式に合わせて値を変換してから、入力チェック関数に渡す
            {
                uint nValue;
                nValue = (uint)uint.Parse(value.ToString());
                StringBuilder buffer = new StringBuilder();
                // Formats the number with a printf-style spec made by prefixing '%' to the
                // variable's Display format, so validation and display both get that formatted
                // text.
                Msvcrt.swprintf(buffer, "%" + viewModel.Display, nValue);
                viewModel.CheckValidation(buffer.ToString());
                viewModel.DisplayValue = buffer.ToString();
            }
            // Returning the dictionary keeps the bound source the same instance, and the change
            // lives in the view model.
            return list;
        }
    }
}
