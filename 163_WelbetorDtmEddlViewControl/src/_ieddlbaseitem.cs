/*
 * Contract for an EDDL item that is bound to a view and the communication frame, then loaded,
 * written, read again and refreshed, with each step reporting success as a bool.
 */
using Fdt.Dtm.Infrastructure.UserInterface;
using System.Collections.Generic;
using System.Windows.Controls;
using Fdt.Dtm.Infrastructure;

namespace Welbetor.Dtm.EddlViewControl
{
    public interface _IEddlBaseItem
    {

        void Create(ref IWpfEddlCommunicateFunction _mainFrame, ref ContentControl _view);
        //初回ロードが必要な場合に実行する
        //ロードできなかった場合はfalse
        bool Load();

        //読み込んだItemを書き込み
        bool Download();

        //また読みだし->書き込み
        bool Upload(bool all_parameter = true);

        //表示要素を再度チェック
        bool Refresh();

        //メソッドから書き込まれた結果を表示
        //書き込みは完了している
        Dictionary<string, byte[]> DownloadItem { get; }
    }
}
