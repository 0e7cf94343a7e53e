using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// Answers the windows the code under test shows, in order, as a user would: a Windows Forms
    /// timer, started before the call, takes the last open form and sets its DialogResult (after
    /// an action on the form, where one is given), and cancels a window it has no answer for.
    /// Records the title of each window it answered.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        private readonly Timer _timer = new Timer { Interval = 150 };
        private readonly Queue<object> _answers;

        /// <param name="answers">Each a DialogResult, or a Func&lt;Form, DialogResult&gt;.</param>
        public Dialogs(params object[] answers)
        {
            _answers = new Queue<object>(answers);
            _timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                if (form == null) return;
                Shown.Add(form.Text);
                var answer = _answers.Count == 0 ? DialogResult.Cancel : _answers.Dequeue();
                form.DialogResult = answer is Func<Form, DialogResult> act ? act(form) : (DialogResult)answer;
            };
            _timer.Start();
        }

        public List<string> Shown { get; } = new List<string>();

        /// <summary>Every control of a form, nested ones too.</summary>
        public static IEnumerable<Control> All(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        /// <summary>An answer that clicks the form's button with this text.</summary>
        public static Func<Form, DialogResult> Click(string text) => form =>
        {
            All(form).OfType<Button>().First(b => b.Text == text).PerformClick();
            return form.DialogResult;
        };

        public void Dispose() => _timer.Dispose();
    }
}
