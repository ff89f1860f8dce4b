/*
 * Lets the user pick a holiday start date and type an hour and minute, then saves the combined
 * time to isolated storage application settings under the "Holiday" key, which the main page
 * counts down to. On load it fills the inputs from any saved value. Validation failures throw
 * exceptions whose messages the outer catch shows in the message label.
 */
using System;
using System.IO.IsolatedStorage;
using Microsoft.Phone.Controls;
using System.Windows;

namespace HolidayCountdown
{
    public partial class Page1 : PhoneApplicationPage
    {
        public Page1()
        {
            InitializeComponent();
            IsolatedStorageSettings settings = IsolatedStorageSettings.ApplicationSettings;
            if (settings.Keys.Count > 0)
            {
                if (settings["Holiday"] != null)
                {
                    // The Value of dtweddingdate is a nullable DateTime, which is why reading the
                    // hour and minute back needs Value.Value.
                    dtweddingdate.Value = (DateTime)settings["Holiday"];
                    txtHour.Text = Convert.ToString(dtweddingdate.Value.Value.Hour);
                    txtminute.Text = Convert.ToString(dtweddingdate.Value.Value.Minute);
                }
            }
        }
   
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.GoBack();
        }

        private void BtnSetWeddingDate_Click(object sender, RoutedEventArgs e)
        {
            // Hides any earlier message so that only the outcome of this attempt is shown.
            lblMsg.Visibility = Visibility.Collapsed;
            try
            {
                if (txtHour.Text == "") throw new Exception("Please enter an Hour(0-23)");
                if (txtminute.Text == "") throw new Exception("Please enter a Minute (0-59)");

                int nHour = -1;
                int nmin = -1;
                try
                {
                    // Convert.ToInt32 throws for text such as "ab" or for a number beyond the
                    // Int32 range; the catch replaces that with a readable message.
                    nHour = Convert.ToInt32(txtHour.Text);
                }
                catch
                {
                    throw new Exception("Can't convert hour to a number");
                }

                try
                {
                    nmin = Convert.ToInt32(txtminute.Text);
                }
                catch
                {
                    throw new Exception("Can't convert minute to a number");
                }

                if ((nHour > 23) || (nHour < 0)) throw new Exception("Not a valid Hour, It should be between 0 and 23");
                if ((nmin < 0) || (nmin > 59)) throw new Exception("Not a valid minute, It should be between 0 and 59");

                if (dtweddingdate.Value.HasValue)
                {
                    // Date drops the selected time of day before the typed hour and minute are
                    // added, so a chosen day at 10:00 with inputs 9 and 5 becomes 09:05 on that
                    // day.
                    DateTime d = dtweddingdate.Value.Value.Date;
                    d = d.AddHours(nHour);
                    d = d.AddMinutes(nmin);
                    // Compares the combined date and time, so a time already past today is rejected.
                    if (d > DateTime.Now)
                    {
                        IsolatedStorageSettings settings = IsolatedStorageSettings.ApplicationSettings;
                        // The main page's timer reads this key on its next tick.
                        settings["Holiday"] = d;
                        lblMsg.Text = "Holiday Start Date Successfully set, Return to main screen";
                        lblMsg.Visibility = Visibility.Visible;

                    }
                    else
                    {
                        lblMsg.Text = "Error: Holiday Start Date must be greater than today";
                        lblMsg.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    lblMsg.Text = "Error: Please select a Holiday Start date";
                    lblMsg.Visibility = Visibility.Visible;
                }

            }
            catch (Exception ex)
            {
                // Exceptions thrown above end here and are shown with an Error prefix.
                lblMsg.Text = "Error: " + ex.Message;
                lblMsg.Visibility = Visibility.Visible;
            }

        }
    }
}
