/*
 * Validates a whole BindingGroup at once. It gathers the non-empty IDataErrorInfo.Error text of
 * each bound item into a single failure message.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows.Data;


namespace Welbetor.IA.Rcct4.UI.Concentration
{
    /// <summary>
    /// RawDataのデータモデルを画面にバインドする際、
    /// IDataErrorInfoに判定基準を記入することによりデータの入力判定を行えるよう
    /// ValidationRuleに一括登録を行う。
    /// ValidationRule実装クラス
    /// </summary>
    public class RowDataInfoValidationRule : ValidationRule
    {
        /// <summary>
        /// バインディンググループ解析処理
        /// </summary>
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            // The rule must be applied to a BindingGroup. Any other value type makes this cast
            // throw.
            var bindingGroup = (BindingGroup)value;
            StringBuilder errors = null;

            // BindingGroup内にバインドされたすべてのデータアイテムに対して
            // validationを行う。
            // そのデータアイテムがIDataErrorInfoインターフェースを実装していれば、
            // IDataErrorInfo.Errorプロパティの値を解析する
            foreach (object item in bindingGroup.Items)
            {
                IDataErrorInfo dataInfo = item as IDataErrorInfo;
                // Items that do not implement IDataErrorInfo are skipped and never cause a
                // failure.
                if (dataInfo != null)
                {
                    if (!String.IsNullOrEmpty(dataInfo.Error))
                    {
                        if (errors == null)
                        {
                            // The builder is created only on the first error, so a null builder
                            // later means every item passed.
                            errors = new StringBuilder();
                        }
                        // The comma separator goes only between messages. Errors "A" and "B"
                        // produce "A, B".
                        errors.Append((errors.Length != 0 ? ", " : "") + dataInfo.Error);
                    }
                }
            }

            if (errors != null)
            {
                return new ValidationResult(false, errors.ToString());
            }
            else
            {
                return ValidationResult.ValidResult;
            }
        }
    }
}
