/*
 * Splits comma-separated text into rows of string cells, reading from a file path, a Stream, a
 * StringBuilder or an existing StreamReader. ReadRow takes physical lines from the one wrapped
 * reader and walks them character by character. The isQuotedField flag lives on the instance, so a
 * quoted cell that spans line breaks is joined across lines with Environment.NewLine. ReadToEnd
 * repeats ReadRow until it returns null, and the async methods run the same synchronous code on a
 * task. Close and Dispose both close the reader, but only Dispose clears the field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace CondensedStatus.Infrastructure
{
    public class CsvReader : IDisposable
    {
        #region フィールド
        /// <summary>
        /// Every read advances this one reader, so each ReadRow call continues from where the
        /// previous call stopped.
        /// </summary>
        private System.IO.StreamReader stream;
        /// <summary>
        /// Kept as a field rather than a local so that a quote left open at the end of one physical
        /// line still applies while the next line is scanned.
        /// </summary>
        private bool isQuotedField = false;
        #endregion

        #region パブリック

        #region コンストラクタ

        /// <summary>
        /// パスからCSVリーダーオブジェクトを初期化する場合
        /// </summary>
        /// <param name="path">対象ファイルのパス</param>
        public CsvReader(string path) : this(path, Encoding.Default)
        { }

        /// <summary>
        /// パスからCSVリーダーオブジェクトを指定したエンコード形式で初期化する場合
        /// </summary>
        /// <param name="path">対象ファイルのパス</param>
        /// <param name="encoding">ファイルのエンコード</param>
        public CsvReader(string path, Encoding encoding)
        {
            this.stream = new StreamReader(path, encoding);
        }

        /// <summary>
        /// ストリームからCSVリーダーオブジェクトを初期化する場合
        /// </summary>
        /// <param name="stream">対象ファイルのストリーム</param>
        public CsvReader(Stream stream)
        {
            this.stream = new StreamReader(stream);
        }

        /// <summary>
        /// System.Text.StringBuilerからCSVリーダーオブジェクトを初期化する場合
        /// </summary>
        /// <param name="data">ファイルデータ(エンコード形式はUTF-16)</param>
        public CsvReader(StringBuilder data)
        {
            // The text is encoded as UTF-16 and decoded with the same encoding below, so
            // characters round-trip unchanged; for example "a,b" becomes 6 bytes.
            byte[] encodedData = Encoding.Unicode.GetBytes(data.ToString());
            MemoryStream byteStream = new MemoryStream(encodedData);
            this.stream = new StreamReader(byteStream, Encoding.Unicode);
        }

        /// <summary>
        /// System.IO.StreamReaderからCSVリーダーオブジェクトを初期化する場合
        /// </summary>
        /// <param name="stream">対象ファイルのストリーム</param>
        public CsvReader(StreamReader stream)
        {
            // The given reader is used as is, so Close and Dispose on this object will also close
            // it.
            this.stream = stream;
        }
        #endregion

        #region メソッド

        #region ファイル全体の読み込み
        /// <summary>
        /// ファイル全体を1行単位で読み込んで、行単位で各セルを
        /// System.Collections.Generic.List<T>に格納して、全体をList<T>に格納して返却
        /// </summary>
        /// <returns>ファイル全体の行・セルデータ</returns>
        public List<List<string>> ReadToEnd()
        {
            List<List<string>> list = new List<List<string>>();
            List<string> row = new List<string>();

            // ReadRow returns null only when the stream has no more lines, which ends the loop; an
            // empty input gives an empty outer list.
            while ((row = this.ReadRow()) != null)
            {
                list.Add(row);
            }
            return list;
        }

        /// <summary>
        /// ファイル全体を1行単位で読み込んで、行単位で各セルを
        /// System.Collections.Generic.List<T>に格納して、全体をList<T>に格納して返却(非同期)
        /// </summary>
        /// <returns>ファイル全体の行・セルデータ</returns>
        public Task<List<List<string>>> ReadToEndAsync()
        {
            // Runs ReadToEnd on a task started by Task.Factory.StartNew; it reads from the same
            // reader, so no other read on this object should run at the same time.
            return Task.Factory.StartNew(() => this.ReadToEnd());
        }
        #endregion

        #region 1行取得
        /// <summary>
        /// 1行取得して、各セルをList<T>に格納して、返却する。読み込んだ行数が0の場合はnullを返す。
        /// </summary>
        /// <returns>読み込んだ行の各セルのデータ</returns>
        public List<string> ReadRow()
        {
            StreamReader reader = this.stream;
            string line = string.Empty;
            List<string> list = new List<string>();
            StringBuilder cell = new StringBuilder();

            // A logical row may take several physical lines: the method returns after the first
            // line that ends outside a quoted field.
            while ((line = reader.ReadLine()) != null)
            {
                for (int i = 0; i < line.Length; i++)
                {
                    char c = line[i];

                    // エスケープ関連の処理
                    if (c == ',' && !this.isQuotedField)
                    {
                        // 区切り文字「,」
                        list.Add(cell.ToString());
                        // A comma outside quotes ends the current cell; for "a,b" the cell "a" is
                        // added here and "b" when the line ends.
                        cell.Clear();
                    }
                    else if (c == '"')
                    {
                        // エスケープ文字「"」
                        if (!this.isQuotedField && cell.Length == 0)
                        {
                            // A quote opens a quoted field only as the first character of a cell;
                            // a quote inside an unquoted cell falls through to the branches below.
                            this.isQuotedField = true;
                        }
                        else if (this.isQuotedField && i + 1 >= line.Length)
                        {
                            // A quote as the last character of the line closes the field, so the
                            // end-of-line step below adds the cell and returns the row.
                            this.isQuotedField = false;
                        }
                        else if (i + 1 < line.Length)
                        {
                            // 次の文字が終端文字だった場合は終了
                            char next = line[i + 1];
                            // A doubled quote yields one literal quote and skips the second, so
                            // "a""b" becomes a"b; a quote followed by any other character except a
                            // closing comma is dropped without changing the flag.
                            if (next == '"')
                            {
                                cell.Append('"');
                                i++;
                            }
                            else if (next == ',' && this.isQuotedField)
                            {
                                // A closing quote followed by a comma ends the cell and skips the
                                // comma, so "x,y",z gives the cells x,y and z.
                                this.isQuotedField = false;
                                i++;
                                list.Add(cell.ToString());
                                cell.Clear();
                            }
                        }
                    }
                    else
                    {
                        // 通常の文字
                        cell.Append(c);
                    }
                }

                // Still inside quotes at the end of a line: a newline is added to the cell and the
                // loop reads the next line into the same cell; otherwise the last cell is added
                // and the row is returned.
                if (this.isQuotedField)
                {
                    // エスケープ文字列が跨る場合は次の行に続く
                    cell.Append(System.Environment.NewLine);
                }
                else
                {
                    // 行の終端に達した場合は処理終了
                    list.Add(cell.ToString());
                    return list;
                }
            }

            // Reached only when the stream runs out; any cells gathered from a quoted field that
            // never closed are not returned.
            return null;
        }

        /// <summary>
        /// 1行取得して、各セルをList<T>に格納して、返却する。読み込んだ行数が0の場合はnullを返す。(非同期)
        /// </summary>
        /// <returns>読み込んだ行の各セルのデータ</returns>
        public Task<List<string>> ReadRowAsync()
        {
            // Runs one ReadRow on a task; it shares the reader and the quote flag with every other
            // read on this object.
            return Task.Factory.StartNew(() => this.ReadRow());
        }
        #endregion

        #region 閉じる
        /// <summary>
        /// ファイルを閉じる
        /// </summary>
        public void Close()
        {
            if (this.stream != null)
            {
                // The field is left set here, so a later Dispose closes the same reader again.
                this.stream.Close();
            }
        }
        #endregion

        #region リソース破棄
        /// <summary>
        /// ファイルを閉じて、CSVReader内で保持しているリソースを破棄する
        /// </summary>
        public void Dispose()
        {
            if (this.stream != null)
            {
                this.stream.Close();
                // Clearing the field makes later Close or Dispose calls do nothing.
                this.stream.Dispose();
                this.stream = null;
            }
        }
        #endregion

        #endregion

        #endregion
    }
}
