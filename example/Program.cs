// The phone's part in starting the app: it creates App and has the device navigate RootFrame to the
// first page and run the app on standard input and output.
using System;
using Microsoft.Phone;

var app = new HolidayCountdown.App();
return Device.Run(app, app.RootFrame, new Uri("/MainPage.xaml", UriKind.Relative), Console.In, Console.Out);
