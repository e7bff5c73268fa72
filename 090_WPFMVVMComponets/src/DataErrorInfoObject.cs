/*
 * Keeps one validation message per property name for WPF's IDataErrorInfo lookup: the indexer
 * reads the dictionary, and Validate runs a check and then adds or removes that property's entry.
 * Adding an entry, or removing one that exists, raises a property-changed notification for that
 * name so bindings re-read the property and its error. HasError and Errors read the same
 * dictionary, while ClearDataErrors empties it without any notification.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace WPF.MVVM.Componets
{
    public class DataErrorInfoObject : ObservableObject, IDataErrorInfo
    {
        private string dataError = string.Empty;
        /// <summary>
        /// 错误信息的字典集合。
        /// </summary>
        protected Dictionary<string, string> dataErrors = new Dictionary<string, string>();

        public DataErrorInfoObject()
        {
        }

        /// <summary>
        /// 数据是否有错误。
        /// </summary>
        [Browsable(false)]
        public virtual bool HasError
        {
            get { return dataErrors.Count > 0; }
        }

        /// <summary>
        /// 错误集合。
        /// </summary>
        [Browsable(false)]
        public System.Collections.Generic.ICollection<string> Errors
        {
            // Values is a live view of the dictionary rather than a copy, so it follows later adds
            // and removes.
            get { return dataErrors.Values; }
        }

        /// <summary>
        /// 数据错误的错误消息。
        /// </summary>
        [Browsable(false)]
        public string Error
        {
            get { return dataError; }
        }

        /// <summary>
        /// 以属性名称为键值的字段错误。
        /// </summary>
        /// <param name="columnName">属性的名称。</param>
        /// <returns>如果属性验证失败，则返回属性的错误，否则返回NULL。</returns>
        public virtual string this[string columnName]
        {
            get
            {
                // A name never validated, or last validated successfully, gives null, which WPF
                // treats as no error.
                if (dataErrors.ContainsKey(columnName))
                    return dataErrors[columnName];
                return null;
            }
        }

        /// <summary>
        /// 验证指定的方法，添加或移除错误消息项目。
        /// </summary>
        /// <param name="name">属性的名称。</param>
        /// <param name="validation">验证回调函数。</param>
        /// <param name="message">错误信息。</param>
        /// <returns>验证成功返回true，失败返回false。</returns>
        /// <remarks>
        /// 该方法在验证成功的情况下会移除所有该属性已添加过的错误。
        /// 如果message值为null，则将属性名称作为Message处理。
        /// </remarks>
        protected bool Validate(string name, Func<bool> validation, string message = null)
        {
            // E.g. Validate("Age", () => Age >= 0) with Age = -1 stores the message, or "Age"
            // itself when message is null, and returns false.
            bool isValid = validation();
            if (isValid)
            {
                RemoveDataError(name);
            }
            else
            {
                AddDataError(name, message);
            }
            return isValid;
        }

        /// <summary>
        /// 添加错误消息项目。
        /// </summary>
        /// <param name="name">属性的名称。</param>
        /// <param name="message">错误信息。</param>
        /// <remarks>该方法会在指定属性引发属性改变的通知。</remarks>
        public void AddDataError(string name, string message)
        {
            // Indexer assignment overwrites, so a repeat failure replaces the earlier message
            // instead of adding a second one.
            dataErrors[name] = message == null ? name : message;
            RaisePropertyChanged(name);
        }
        /// <summary>
        /// 移除错误消息项目
        /// </summary>
        /// <param name="name">属性的名称。</param>
        /// <remarks>该方法会在指定属性引发属性改变的通知。</remarks>
        public void RemoveDataError(string name)
        {
            if (dataErrors.ContainsKey(name))
            {
                dataErrors.Remove(name);
                RaisePropertyChanged(name);
            }
        }

        /// <summary>
        /// 清除所有的错误消息。
        /// </summary>
        protected void ClearDataErrors()
        {
            // Unlike RemoveDataError, no notification is raised, so bound controls keep their
            // error display until their properties next raise a change.
            dataErrors.Clear();
        }
    }
}
