/*
 * Declares the EDDL item contract: create against a main frame and view, then load, download,
 * upload and refresh, each returning a bool, plus input-check states.
 */
namespace Welbetor.Dtm.QualeNor {
    using System.Collections.Generic;
    using System.Windows.Controls;
    using Fdt.Dtm.Infrastructure.UserInterface;
    
    
    public interface _IEddlBaseItem {
        
        /// <summary>
        /// Both arguments are passed by ref, so implementations may replace the caller's
        /// references.
        /// </summary>
        void Create(ref IWpfEddlCommunicateFunction _mainFrame, ref ContentControl _view);
        
        bool Load();
        
        bool Download();
        
        bool Upload(bool all_parameter = true);
        
        bool Refresh();
        
        Dictionary<string, byte[]> DownloadItem { get; }
    }
    
    public enum inputDataStates {
        
        None,
        
        Modified,
        
        FormatError,
        
        MinMaxRangeError,
        
        DataSizeError,
        
        DateFormatError,
        
        NotNumberError,
    }
}
