/*
 * Supplies lazily opened log files for condensed-status diagnostics through one shared Logger
 * instance. Each of the three LoggerFile properties opens its file in append mode the first time
 * it is read and keeps the writer open from then on. Lines are written through a StreamWriter, so
 * they may stay buffered until Flush or Dispose.
 */
using System;
using System.IO;


namespace Welbetor.Dtm.CondensedStatus.Infrastructure
{
    /// <summary>
    /// ロガー
    /// </summary>
    public class Logger
    {
        #region 定数・スタティック

        private static string FileName_CondensedStatusMapState = "CondensedStatusMapState.log";
        private static string FileName_CondensedStatus = "CondensedStatus.log";
        private static string FileName_CondensedStatusDependency = "CondensedStatusDependency.log";

        /// <summary>インスタンスへのアクセスポイント</summary>
        private static Logger _instance = null;
        /// <summary>
        /// インスタンスを取得する
        /// </summary>
        public static Logger Instance
        {
            get
            {
                // Created on first access and reused afterwards.
                if (_instance == null)
                {
                    _instance = new Logger();
                }
                return _instance;
            }
        }
        #endregion

        #region フィールド
        private LoggerFile _csMapStateLogger;
        private LoggerFile _csLogger;
        private LoggerFile _csDependencyLogger;
        #endregion
        #region プロパティ

        /// <summary>
        /// 縮合ステータスのマップ状態のロガー
        /// </summary>
        public LoggerFile CStatusMapStateLogger
        {
            get
            {
                if (_csMapStateLogger == null)
                {
                    // The file is opened here, on first read, so a run that never logs map states
                    // does not open that file.
                    this._csMapStateLogger = new LoggerFile(FileName_CondensedStatusMapState);
                }
                return this._csMapStateLogger;
            }
        }
        /// <summary>
        /// 縮合ステータスのロガー
        /// </summary>
        public LoggerFile CSLogger
        {
            get
            {
                if (_csLogger == null)
                {
                    this._csLogger = new LoggerFile(FileName_CondensedStatus);
                }
                return this._csLogger;
            }
        }

        /// <summary>
        /// 縮合ステータスの依存関係のロガー
        /// </summary>
        public LoggerFile CSDependencyLogger
        {
            get
            {
                if (_csDependencyLogger == null)
                {
                    this._csDependencyLogger = new LoggerFile(FileName_CondensedStatusDependency);
                }
                return this._csDependencyLogger;
            }
        }
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Logger()
        {
        }
        /// <summary>
        /// ロガーのファイル操作を抽象化したクラス
        /// </summary>
        public class LoggerFile : IDisposable
        {
            StreamWriter sw = null;

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="fileName">ファイル名</param>
            public LoggerFile(string fileName)
            {
                // Logs live in a fixed folder under the common application data folder, and the
                // file name is appended directly to that path.
                var caddem = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Welbetor\DTMs\CondensedStatus\Logs\";
                var filePath = caddem + fileName;
                // The true argument opens the file in append mode, so earlier content is kept.
                sw = new StreamWriter(filePath, true);
            }

            /// <summary>
            /// デストラクタ
            /// </summary>
            ~LoggerFile()
            {
                // The finalizer also closes the writer; because Dispose clears sw, a second call
                // does nothing.
                this.Dispose();
            }

            /// <summary>
            /// 破棄
            /// </summary>
            public void Dispose()
            {
                if(sw != null)
                {
                    // Closes the writer so buffered lines reach the file and the handle is released.
                    try
                    {
                        sw.Close();
                    }
                    catch (ObjectDisposedException)
                    {
                    }
                    // Cleared so that any later Dispose call, including the one from the
                    // finalizer, skips the close.
                    sw = null;
                }
            }

            /// <summary>
            /// ライン出力
            /// </summary>
            /// <param name="line">文字列</param>
            public void WriteLine(string line)
            {
                // Needs a writer that has not been disposed. Output is buffered and may not reach
                // the file until Flush or Dispose.
                sw.WriteLine(line);
            }

            /// <summary>
            /// フラッシュ
            /// </summary>
            public void Flush()
            {
                sw.Flush();
            }
        }
    }

}
