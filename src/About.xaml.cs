/*
 * Shows a static page whose button returns to the previous page in the navigation history.
 */
using Microsoft.Phone.Controls;
using System.Windows;

namespace HolidayCountdown
{
    public partial class About : PhoneApplicationPage
    {
        public About()
        {
            InitializeComponent();
        }
   
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.GoBack();
        }
    }
}
