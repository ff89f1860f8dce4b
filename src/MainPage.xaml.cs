/*
 * Displays a live countdown to a holiday start time read from isolated storage application
 * settings under the "Holiday" key. A one-second dispatcher timer re-reads that value on each tick
 * and redraws the labels, so a date saved on the settings page shows up after returning. Menu
 * handlers navigate to the settings and about pages.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Windows.Threading;
using System.IO.IsolatedStorage;
using Microsoft.Phone.Tasks;

namespace HolidayCountdown
{
    public partial class MainPage : PhoneApplicationPage
    {
        private DispatcherTimer dt = new DispatcherTimer();
        /// <summary>
        /// DateTime.MinValue means no holiday has been loaded yet, and the tick handler shows a
        /// prompt to set a date while it stays there.
        /// </summary>
        private DateTime dtweddingdate = DateTime.MinValue;

        public MainPage()
        {

            InitializeComponent();
            SetWeddingDate();
            dt.Interval = new TimeSpan(0, 0, 0, 1);
            dt.Tick += new EventHandler(dt_Tick);
            dt.Start();
            // Runs one tick at once so the labels are filled before the first one-second interval
            // elapses.
            dt_Tick(null, null);

        }
   
        /// <summary>
        /// Loads the field only when settings hold a non-null "Holiday" value; otherwise it keeps
        /// its previous value.
        /// </summary>
        private void SetWeddingDate()
        {
            IsolatedStorageSettings settings = IsolatedStorageSettings.ApplicationSettings;
            if (settings.Keys.Count > 0)
            {
                if (settings["Holiday"] != null)
                {
                    dtweddingdate = (DateTime)settings["Holiday"];
                }
            }
        }

        private void dt_Tick(object sender, EventArgs e)
        {
            SetWeddingDate();

            if (dtweddingdate > DateTime.MinValue)
            {
                if (dtweddingdate > DateTime.Now)
                {
                    lblTodayDate.Text = Convert.ToString(DateTime.Now);

                    // Each TimeSpan part is a component, not a total. For 1 day 2:03:04 left, the
                    // label reads 1 Days, 2 Hours, 3 Minutes and 4 Seconds on separate lines.
                    TimeSpan t = dtweddingdate.Subtract(DateTime.Now);
                    string tt = "";
                    tt = tt + Convert.ToString(t.Days) + " Days" + Environment.NewLine;
                    tt = tt + Convert.ToString(t.Hours) + " Hours" + Environment.NewLine;
                    tt = tt + Convert.ToString(t.Minutes) + " Minutes" + Environment.NewLine;
                    tt = tt + Convert.ToString(t.Seconds) + " Seconds" + Environment.NewLine;
                    lblTimeLeft.Text = tt;
                }
                else lblTimeLeft.Text = "Enjoy your holiday";
                

            }
            else
            {
                lblTodayDate.Text = Convert.ToString(DateTime.Now);
                lblTimeLeft.Text = "Please Set your Holiday start date...";
            }

        }

        private void menuSetWeddingdate_Click(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri("/Settings.xaml", UriKind.Relative));
        }

        private void ApplicationBarIconButton_Click(object sender, EventArgs e)
        {

        }

        private void menuAbout_Click(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri("/About.xaml", UriKind.Relative));
        }

        private void PhoneApplicationPage_GotFocus(object sender, RoutedEventArgs e)
        {
            SetWeddingDate();
        }

    }
}
