/*
 * Shows a countdown in minutes on a shared status-bar label, driven by a timer that ticks once a
 * minute and decrements the stored duration until it runs out, then shows a time-out message. Each
 * SetStatus overload stores the duration and message prefix, writes the first reading and starts
 * the timer; writing Text or calling Clear replaces the label and stops the countdown.
 */
using System;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using BraviDor.Data.FileLocking;
using BraviDor.UI.Controls.AMControllers;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls {
    public class AMStatusBarControl {
        private readonly RadLabelElement _statusBarLabel;
        private readonly Timer _timer;
        private bool _active;
        private TimeSpan _duration;
        private string _statusMessage = "";
        private string _timeOutMessage = "";

        public AMStatusBarControl() {
            _statusBarLabel = AMMenuController.GetStatusLabel();
            _timer = new Timer();
            _timer.Interval = 60000;
            _timer.Tick += updateTime_Tick;
        }

        public string Text {
            get => _statusBarLabel.Text;
            set {
                _statusBarLabel.Text = value;
                // Clearing both messages and stopping the timer means a later tick can't overwrite
                // text set here.
                _statusMessage = "";
                _timeOutMessage = "";
                Active = false;
            }
        }

        public void Clear() {
            Text = "";
        }

        public bool Active {
            get => _active;
            set {
                _active = value;
                if (value) {
                    _timer.Start();
                } else {
                    _timer.Stop();
                }
            }
        }

        public void SetStatus(FileLockMessage message) {
            _duration = message.TimeOutDuration;
            _statusMessage = message.ToString();
            _timeOutMessage = "Lock timed-out.";
            // Minutes are rounded half away from zero, so a duration of 4.5 minutes shows as "5
            // min" after the message prefix.
            _statusBarLabel.Text = $"{_statusMessage}{Math.Round(_duration.TotalMinutes, MidpointRounding.AwayFromZero)} min";
            Active = true;
        }

        public void SetStatus(TimeSpan timeSpan) {
            _duration = timeSpan;
            // This overload clears the prefix but leaves the previous time-out message in place.
            _statusMessage = "";
            _statusBarLabel.Text = $"{_statusMessage}{Math.Round(_duration.TotalMinutes, MidpointRounding.AwayFromZero)} min";
            Active = true;
        }

        public void SetStatus(TimeSpan timeSpan, string message) {
            _duration = timeSpan;
            _statusMessage = message;
            _statusBarLabel.Text = $"{_statusMessage}{Math.Round(_duration.TotalMinutes, MidpointRounding.AwayFromZero)} min";
            Active = true;
        }

        public void SetStatus(TimeSpan timeSpan, string message, string timeOutMessage) {
            _duration = timeSpan;
            _statusMessage = message;
            _timeOutMessage = timeOutMessage;
            _statusBarLabel.Text = $"{_statusMessage}{Math.Round(_duration.TotalMinutes, MidpointRounding.AwayFromZero)} min";
            Active = true;
        }

        /// <summary>
        /// Runs once a minute: with 2 minutes stored, the first tick shows 1 min, the second 0 min,
        /// and the third, finding no time left, shows the time-out message and stops the timer.
        /// </summary>
        private void updateTime_Tick(object sender, EventArgs e) {
            if (_duration > TimeSpan.Zero) {
                _duration = _duration.Subtract(TimeSpan.FromMinutes(1));
                _statusBarLabel.Text = $"{_statusMessage}{Math.Round(_duration.TotalMinutes, MidpointRounding.AwayFromZero)} min";
            } else {
                _statusBarLabel.Text = _timeOutMessage;
                Active = false;
            }
        }
    }
}
