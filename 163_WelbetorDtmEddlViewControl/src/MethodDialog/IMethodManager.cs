/*
 * Contract for a method dialog manager whose single member hands the running method's result back
 * to the host as an object.
 */
using System.Windows.Threading;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Infrastructure.UserInterface;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.MethodDialog;

namespace Welbetor.Dtm.EddlViewControl.MethodDialog
{
    public interface IMethodManager
    {
        /// 実行中のメソッドからホスト（HTML-GUI）へ返す情報を返す
        /// ダイアログによってはダミーの値を返すものがあるため、その場合ActionManagerで対応する
        object GetResult();
    }
}
