/*
 * Contract for an EDDL view that takes child views and is refreshed from a list of item view
 * models.
 */
using Fdt.Dtm.Infrastructure;
using System.Collections.Generic;
using System.Windows.Controls;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// Eddl応答パスのビューのインタフェース情報を定義
    /// </summary>
    public interface IEddlViewBase
    {
        void AddChildView(ContentControl viewItem);

        void UpdateData(List<IEddlBaseItem> viewModels);
    }
}
