/*
 * Adds swipe-to-change-tab touch handling to a TabControl. AddTouchChangeBehavior turns on
 * manipulation and hooks the handlers. Each gesture starts with the EnterChangeMode attached flag
 * cleared in OnManipulationStarting. OnManipulationDelta sets the flag once the cumulative
 * movement is a long enough, near-horizontal swipe. OnManipulationCompleted then moves
 * SelectedIndex by one in the swipe's direction. While the flag is set, the handlers mark their
 * events handled, and every comparison goes through the epsilon-tolerant helpers at the end.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;

namespace Welbetor.Dtm.EddlViewControl.Utility
{
    /// <summary>
    /// Add touch behavior to TabControl.
    /// </summary>
    public static class TabControlUtility
    {
        #region Private Fields

        /// <summary>
        /// Horizontal travel, in the units of the manipulation translation, that a gesture must
        /// exceed before it can count as a tab swipe.
        /// </summary>
        private const double PreChangeTabTranslation = 10;
        /// <summary>
        /// Largest angle, in degrees, from the horizontal that still counts as a swipe. For
        /// example, X=30, Y=5 gives about 9.5 degrees and qualifies, while X=30, Y=15 gives about
        /// 26.6 and does not.
        /// </summary>
        private const double PreChangeTabAngle = 20;
        /// <summary>
        /// Double machine epsilon, used as the relative tolerance in AreClose.
        /// </summary>
        private const double DBL_EPSILON = 2.2204460492503131e-016;

        #endregion

        #region Attached Dependency Properties

        /// <summary>
        /// EnterChangeMode Attached Dependency Property
        /// </summary>
        public static readonly DependencyProperty EnterChangeModeProperty =
            DependencyProperty.RegisterAttached(
                "EnterChangeMode",
                typeof(bool),
                typeof(TabControlUtility),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Gets the EnterChangeMode property.
        /// </summary>
        public static bool GetEnterChangeMode(DependencyObject obj)
        {
            // The property is registered as bool with a default of false, so this unboxing cast
            // holds even on an object where it was never set.
            return (bool)obj.GetValue(EnterChangeModeProperty);
        }

        /// <summary>
        /// Sets the EnterChangeMode property.
        /// </summary>
        public static void SetEnterChangeMode(DependencyObject obj, bool value)
        {
            obj.SetValue(EnterChangeModeProperty, value);
        }
        #endregion

        #region Behavior Property

        /// <summary>
        /// Enables touch manipulation on the TabControl.
        /// </summary>
        public static void AddTouchChangeBehavior(TabControl ctrl)
        {
            System.Diagnostics.Trace.WriteLine("AddTouchChangeBehavior");
            // The control starts out of change mode, and OnManipulationStarting clears the flag
            // again at the start of each gesture.
            SetEnterChangeMode(ctrl, false);
            // Without this, WPF raises no manipulation events for the control, and none of the
            // handlers below would run.
            ctrl.IsManipulationEnabled = true;
            // Call this once per control. Each call adds every handler again, and duplicated
            // Completed handlers would each move the selection.
            ctrl.ManipulationStarting += OnManipulationStarting;
            ctrl.ManipulationStarted += OnManipulationStarted;
            ctrl.ManipulationDelta += OnManipulationDelta;
            ctrl.ManipulationInertiaStarting += OnManipulationInertiaStarting;
            ctrl.ManipulationBoundaryFeedback += OnManipulationBoundaryFeedback;
            ctrl.ManipulationCompleted += OnManipulationCompleted;
        }
        #endregion

        #region EventHandler

        /// <summary>
        /// 範囲拡張フィードバックのイベント
        /// </summary>
        /// <param name="sender">送信者</param>
        /// <param name="e">イベント引数</param>
        private static void OnManipulationBoundaryFeedback(object sender, ManipulationBoundaryFeedbackEventArgs e)
        {
        }

        /// <summary>
        /// 完了イベント
        /// </summary>
        /// <param name="sender">送信者</param>
        /// <param name="e">イベント引数</param>
        private static void OnManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
        {
            System.Diagnostics.Trace.WriteLine("OnManipulationCompleted");
            TabControl ctrl = sender as TabControl;
            if (ctrl != null)
            {
                // The flag was set by OnManipulationDelta during this gesture, and only then is
                // the total translation examined.
                bool enterChangeMode = GetEnterChangeMode(ctrl);
                // The final total translation is checked again, so a gesture that qualified midway
                // but ended steeper than 20 degrees, or with 10 units or less of horizontal
                // travel, changes no tab.
                if (enterChangeMode && CanChangeTab(e.TotalManipulation.Translation))
                {
                    //if can change tab, change the tab and mark the event handled.
                    if (CanChangeToRight(e.TotalManipulation.Translation))
                    {
                        // Positive X moves to the next tab and negative X to the previous one.
                        // Both ends are bounded, so a swipe past the last or first tab leaves the
                        // selection as it is.
                        if (ctrl.SelectedIndex < ctrl.Items.Count - 1)
                            ctrl.SelectedIndex++;
                    }
                    else if (CanChangeToLeft(e.TotalManipulation.Translation))
                    {
                        if (ctrl.SelectedIndex > 0)
                            ctrl.SelectedIndex--;
                    }

                }

                // The event is marked handled whenever change mode was entered, even if no tab
                // changed, so the swipe is not also processed further up the element tree.
                if (enterChangeMode)
                {
                    e.Handled = true;
                }
            }

        }

        /// <summary>
        /// 慣性開始イベント
        /// </summary>
        /// <param name="sender">送信者</param>
        /// <param name="e">イベント引数</param>
        private static void OnManipulationInertiaStarting(object sender, ManipulationInertiaStartingEventArgs e)
        {
            System.Diagnostics.Trace.WriteLine("OnManipulationInertiaStarting");
            TabControl ctrl = sender as TabControl;
            if (ctrl != null)
            {
                bool enterChangeMode = GetEnterChangeMode(ctrl);
                if (enterChangeMode)
                {
                    // Inertia is marked handled in change mode, in line with the delta and
                    // completed handlers.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// 継続イベント
        /// </summary>
        /// <param name="sender">送信者</param>
        /// <param name="e">イベント引数</param>
        private static void OnManipulationDelta(object sender, ManipulationDeltaEventArgs e)
        {
            System.Diagnostics.Trace.WriteLine("OnManipulationDelta");

            TabControl ctrl = sender as TabControl;
            // Only live finger movement can enter change mode. Inertial deltas are passed over.
            if (!e.IsInertial)
            {
                if (ctrl != null)
                {
                    // The handler starts from the stored flag, so once change mode is entered it
                    // stays on for the rest of the gesture, even if later cumulative motion no
                    // longer qualifies.
                    bool isComputed = GetEnterChangeMode(ctrl);
                    if (CanChangeTab(e.CumulativeManipulation.Translation))
                    {
                        // Storing the flag lets OnManipulationCompleted and
                        // OnManipulationInertiaStarting see that this gesture is a tab swipe.
                        SetEnterChangeMode(ctrl, true);
                        isComputed = true;
                    }

                    if (isComputed)
                    {
                        // Handling the delta keeps ancestor elements from acting on a gesture that
                        // is being used as a tab swipe.
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// 開始イベント
        /// </summary>
        /// <param name="sender">送信者</param>
        /// <param name="e">イベント引数</param>
        private static void OnManipulationStarted(object sender, ManipulationStartedEventArgs e)
        {
        }

        /// <summary>
        /// 前開始イベント
        /// </summary>
        /// <param name="sender">送信者</param>
        /// <param name="e">イベント引数</param>
        private static void OnManipulationStarting(object sender, ManipulationStartingEventArgs e)
        {
            System.Diagnostics.Trace.WriteLine("OnManipulationStarting");

            TabControl ctrl = sender as TabControl;
            if (ctrl != null)
            {
                // Clears the flag left over from the previous gesture, so each gesture is judged
                // afresh.
                SetEnterChangeMode(ctrl, false);
            }
        }

        #endregion

        /// <summary>
        /// 既定位置から左右の見出しを切替ます
        /// </summary>
        /// <param name="translation">軸シフトベクトル</param>
        /// <returns>左右の見出しが替える事ができる場合 True</returns>
        private static bool CanChangeTab(Vector translation)
        {
            // |X| must exceed 10 by more than the tolerance. For example, X=10 fails and X=-12
            // passes.
            bool canComputeAngle = GreaterThan(Math.Abs(translation.X), PreChangeTabTranslation);
            System.Diagnostics.Trace.WriteLine(string.Format("X={0}", translation.X));
            // This guards the division below, although any |X| above 10 already cannot be close to
            // zero.
            canComputeAngle = canComputeAngle && !AreClose(translation.X, 0.0);
            if (canComputeAngle)
            {
                // Atan of Y/X gives the angle from the horizontal, between -90 and 90 degrees, so
                // its sign does not matter. For example, X=-20, Y=5 gives about -14 degrees, whose
                // absolute value is under 20.
                double angle = Math.Atan(translation.Y / translation.X) * 180 / Math.PI;
                System.Diagnostics.Trace.WriteLine(string.Format("angle={0}", angle));

                return LessThan(Math.Abs(angle), PreChangeTabAngle);
            }
            return false;
        }


        /// <summary>
        /// 左に変更できる場合は見出しは true
        /// </summary>
        /// <param name="translation">軸シフトベクトル</param>
        /// <returns>左に変更できる場合は見出しは true</returns>
        private static bool CanChangeToLeft(Vector translation)
        {
            // True only for clearly negative X, which selects the previous tab in
            // OnManipulationCompleted.
            return LessThan(translation.X, 0);
        }


        /// <summary>
        /// 右に変更できる場合は見出しは true
        /// </summary>
        /// <param name="translation">軸シフトベクトル</param>
        /// <returns>右に変更できる場合は見出しは true</returns>
        private static bool CanChangeToRight(Vector translation)
        {
            // True only for clearly positive X, which selects the next tab in
            // OnManipulationCompleted.
            return GreaterThan(translation.X, 0);
        }

        /// <summary>
        /// 小数区間を区別します
        /// </summary>
        /// <param name="value1">桁数</param>
        /// <param name="value2">桁数</param>
        /// <returns>都合の良い値の場合と同じ10進であるために、True</returns>
        private static bool AreClose(double value1, double value2)
        {
            //in case they are Infinities (then epsilon check does not work)
            if (value1 == value2)
                return true;

            // This computes (|value1-value2| / (|value1| + |value2| + 10.0)) < DBL_EPSILON
            double eps = (Math.Abs(value1) + Math.Abs(value2) + 10.0) * DBL_EPSILON;
            // The tolerance scales with the size of the operands. For example, with 12 and 0, eps
            // = 22 * DBL_EPSILON, about 4.9e-15, so only smaller differences count as equal.
            double delta = value1 - value2;
            return (-eps < delta) && (eps > delta);
        }

        /// <summary>
        /// 大なり演算子
        /// </summary>
        /// <param name="value1">桁数</param>
        /// <param name="value2">桁数</param>
        /// <returns>value1の値がvalue2の値より大きいときは True</returns>
        private static bool GreaterThan(double value1, double value2)
        {
            // The value must be strictly greater and also outside the AreClose tolerance, so
            // rounding noise is not taken as greater.
            return (value1 > value2) && !AreClose(value1, value2);
        }

        /// <summary>
        /// 小なり演算子
        /// </summary>
        /// <param name="value1">桁数</param>
        /// <param name="value2">桁数</param>
        /// <returns>value1の値がvalue2より小さいときは真</returns>
        private static bool LessThan(double value1, double value2)
        {
            // The value must be strictly less and also outside the AreClose tolerance, so rounding
            // noise is not taken as less.
            return (value1 < value2) && !AreClose(value1, value2);
        }
    }
}
