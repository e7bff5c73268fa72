/*
 * Caps the height of the display and edit scroll areas from the size of an enclosing Grid named
 * BodyFrameArea. The SizeChanged and Loaded handlers both call UpdateMaxHeight, which finds that
 * grid with the named ancestor search. The update is skipped when the grid is absent or its height
 * gives zero or infinity. The two static FindParentRecursive overloads walk the visual tree
 * upward: one returns the nearest ancestor of a type, and the other repeats that search until an
 * ancestor's Name matches.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Welbetor.Dds.Hart;
using Fdt.Dtm.Infrastructure.UserInterface;
using Fdt.Dtm.Infrastructure;
using Welbetor.Dtm.QualeNor;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// The container of edit and display area
    /// </summary>
    public partial class EditDisplayAreaView : UserControl
    {
        public EditDisplayAreaView()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Baseview
        /// </summary>
        public ContentControl ChildView
        {
            get;
            set;
        }

        /// <summary>
        /// コントロールサイズが変更された時のイベント。
        /// 最大高さの変更を行う。
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateMaxHeight();
        }

        /// <summary>
        /// コントロールのロードが完了した時のイベント
        /// 最大高さの変更を行う。
        /// </summary>
        private void MainGrid_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateMaxHeight();
        }

        /// <summary>
        /// 編集エリア・表示エリアの最大高さを変更する
        /// </summary>
        private void UpdateMaxHeight()
        {
            // Without this ancestor, for example before the control has been placed inside it,
            // both caps are left as they are.
            Grid bodyFrameArea = FindParentRecursive<Grid>(this, "BodyFrameArea");
            if (bodyFrameArea == null)
                return;

            //親コントロール(bodyFrameArea)が表示されるだけのサイズを持った時に編集エリア・表示エリアにスクロールバーが表示されるように
            //編集エリア・表示エリアの最大サイズを変更する。
            double maxHeight = bodyFrameArea.ActualHeight/3;
            // ActualHeight is zero before layout has run, and capping both areas at zero would
            // hide them, so that case is skipped.
            if (maxHeight.Equals(0))
                return;
            if (double.IsInfinity(maxHeight))
                return;
            //スクロールバー（表示エリアと編集エリアの二つがオレンジの領域に当たる部分）にはタブコントロールヘッダーが隠れてしまうため、
            //少しスクロールバーを上に上げる必要がある。
            double adjustFoEditAreaError = maxHeight / 10; //タブコントロールヘッダー兼スクロールバーの領域の推定高さに、10を掛けて高さを求めた
            // Example: a grid 600 high gives 200 plus 20, so each area is capped at 220.
            EditDisplay_Disp_Area_Scroll.MaxHeight = maxHeight + adjustFoEditAreaError;
            EditDisplay_Edit_Area_Scroll.MaxHeight = maxHeight + adjustFoEditAreaError;
        }

        /// <summary>
        /// 再帰処理を用いて親のコントロールを探す
        /// </summary>
        /// <typeparam name="T">コントロールの型を指定</typeparam>
        /// <param name="child">子の更に子のコントロールがある場合</param>
        /// <returns>親コントロールが見つかれば親コントロールを返す。見つからない場合はnullを返す</returns>
        public static T FindParentRecursive<T>(DependencyObject child) where T : DependencyObject
        {
            if (null == child)
                return null;
            try
            {
                // 親コントロールまでVisualTreeを遡って取得する
                DependencyObject parentObject = VisualTreeHelper.GetParent(child);
                // 親コントロールがなければ検索打ち切り
                if (null == parentObject)
                {
                    return null;
                }
                // 取得できた親コントロールが、型T指定のものでなければ、再帰処理になる
                if (parentObject is T)
                {
                    // 型Tのコントロールを見つけた場合、戻り値として指定する
                    return parentObject as T;
                }

                // Not a match, so the search goes on from this parent until it reaches the root,
                // where GetParent returns null.
                return FindParentRecursive<T>(parentObject);
            }
            catch
            {
                // Any failure during the walk, such as GetParent rejecting an element that is not
                // a Visual or Visual3D, yields null instead of an exception.
                return null;
            }
        }

        /// <summary>
        /// 再帰処理を用いて親のコントロールをName指定で探す
        /// </summary>
        /// <typeparam name="T">コントロールの型を指定</typeparam>
        /// <param name="child">子の更に子のコントロールがある場合</param>
        /// <param name="name">親コントロールの名称</param>
        /// <returns>親コントロールが見つかれば親コントロールを返す。見つからない場合はnullを返す</returns>
        public static T FindParentRecursive<T>(DependencyObject child, string name) where T : DependencyObject
        {
            var current = child;

            while (true)
            {
                // Each pass jumps to the next ancestor of type T and skips any ancestors of other
                // types in between.
                DependencyObject parent = FindParentRecursive<T>(current);
                if (parent == null)
                {
                    break;
                }

                if (parent is FrameworkElement)
                {
                    if (((FrameworkElement)parent).Name == name)
                    {
                        // 指定された名称のコントロールを見つけた場合、戻り値として返す
                        return parent as T;
                    }
                }
                else if (parent is FrameworkContentElement)
                {
                    if (((FrameworkContentElement)parent).Name == name)
                    {
                        return parent as T;
                    }
                }
                else
                {
                    // In case of "Documents.Run" and etc.
                    return null;
                }

                // The search continues above the rejected ancestor, so the next pass finds the
                // following one of type T.
                current = parent;
            }

            return null;
        }
    }
}
