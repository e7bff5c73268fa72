/*
 * Checks two view-model helpers without a window: RangeModel wraps the base class's Validate in a
 * 0 to 100 range check so one test can drive error recording and clearing, and the other calls
 * RelayCommand's Execute and CanExecute directly.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Xunit;

namespace Welbetor.Tests
{
    /// <summary>
    /// Part 056 (Welbetor.IA.WPF.Toolkit.MVVM): the view-model side that runs without WPF, i.e.
    /// per-property validation (IDataErrorInfo) and the relay command.
    /// </summary>
    public class WpfToolkitMvvmTests
    {
        private sealed class RangeModel : DataErrorInfoObject
        {
            /// <summary>
            /// Validate receives the range test as a closure over value, and its result is true
            /// only when the value passes: 150 gives false and 50 gives true.
            /// </summary>
            public bool Check(string property, int value, string message) =>
                Validate(property, () => value >= 0 && value <= 100, message);
        }

        [Fact]
        public void ValidationRecordsAndClearsAPropertyError()
        {
            var model = new RangeModel();
            var raised = new List<string>();
            model.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            Assert.False(model.Check("Span", 150, "0 to 100"));
            Assert.True(model.HasError);
            Assert.Equal("0 to 100", model["Span"]);

            Assert.False(model.Check("Zero", -1, null));
            Assert.Equal("Zero", model["Zero"]);      // no message: the property name stands for it

            Assert.True(model.Check("Span", 50, "0 to 100"));
            Assert.Null(model["Span"]);
            Assert.True(model.Check("Span", 60, "0 to 100"));  // already valid: no notification

            // Four checks on Span raise only two notifications: one when it gains an error and one
            // when it loses it.
            Assert.Equal(new[] { "Span", "Zero", "Span" }, raised);
            Assert.Equal(new[] { "Zero" }, model.Errors);
            Assert.Equal(string.Empty, model.Error);
        }

        [Fact]
        public void RelayCommandRunsItsActionAndAsksItsPredicate()
        {
            object got = null;
            // The predicate casts its argument to int, so CanExecute here must be given an int.
            var command = new RelayCommand(p => got = p, p => (int)p > 0);

            Assert.True(command.CanExecute(1));
            Assert.False(command.CanExecute(0));
            command.Execute(5);
            Assert.Equal(5, got);

            // Without a predicate, the command reports that it can execute, even for null.
            Assert.True(new RelayCommand(p => { }).CanExecute(null));
            Assert.Throws<ArgumentNullException>(() => new RelayCommand(null));
        }
    }
}
