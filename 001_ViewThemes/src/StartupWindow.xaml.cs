using System;
using System.Windows;
using System.Windows.Threading;
using PellaRa.BridaRa.Services;

namespace PellaRa.BridaRa.View.UI
{
    /// <summary>
    /// StartupWindow.xaml 的交互逻辑
    /// </summary>
    public partial class StartupWindow
    {
        /// <summary>
        /// 启动时间
        /// </summary>
        int _startTime;

        public string AppVersion
        {
            // Only the "V1.0" substring of the configured text is swapped for AppHelper.AppVerNo,
            // so a configured value without it is returned unchanged.
            get { return AppHelper.Config.Setting.Properties.Get("AppVersion").Replace("V1.0", AppHelper.AppVerNo); }
        }

        public string AppCopyright
        {
            get{ return AppHelper.Config.Setting.Properties.Get("AppCopyright");}
        }

        public StartupWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(4);
            // The timer stops itself before closing, so it fires only once.
            timer.Tick += delegate
                              {
                                  timer.Stop();
                                  CloseWindow();
                              };
            timer.Start();

            _startTime = Environment.TickCount;
        }

        protected override void OnMouseDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);

            // Clicks in the first 2000 ms after loading are ignored, so the splash cannot be
            // dismissed at once.
            if (Environment.TickCount - _startTime > TimeSpan.FromSeconds(2).TotalMilliseconds)
                CloseWindow();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            Action act = () =>
                             {
                                 // Left grows by 5% and the width shrinks by 10%, which keeps the
                                 // centre fixed. After all 20 steps the width is 0.9^20, about 12%
                                 // of its start.
                                 Left += Width*0.05;
                                 Width *= 0.9;
                                 Top += Height*0.05;
                                 Height *= 0.9;
                                 System.Threading.Thread.Sleep(15);
                                 // Once the width drops below 400 the content grid is hidden, so
                                 // it is not drawn squeezed.
                                 if (Width < 400) this.mainGrid.Visibility = Visibility.Hidden;
                             };
            for (int i = 0; i < 15; i++)
            {
                act();
            }

            // The main window appears after 15 steps, and the last 5 steps play over it.
            Application.Current.MainWindow.Show();

            for (int i = 0; i < 5; i++)
            {
                act();
            }

            base.OnClosing(e);
        }

        private void CloseWindow()
        {
            try
            {
                // Any exception from Close is ignored, whether the call comes from the timer or
                // from a click.
                Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
