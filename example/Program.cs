using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using ASM970.control.GUI.SPanel;
using ASM970.Lib.Common;
using ASM970.Lib.XML;

namespace ASM970.Example
{
    /// <summary>
    /// The shortest host: a window holding the panel, its lists filled for unit 1 from the sample
    /// structure data, and its queries written to the console.
    /// </summary>
    class Program
    {
        [STAThread]
        static void Main()
        {
            Application app = new Application();
            SearchPanel panel = new SearchPanel();
            panel.info = new XMLServerInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"));

            short unit_id = 1;
            panel.showCameraList(unit_id);
            panel.showAlarmLogSearchList(unit_id);
            panel.showOpeLogSearchList(unit_id);

            panel.onSearchQuery += (sender, e) =>
            {
                foreach (SearchDevice device in e.myList)
                {
                    Console.WriteLine("Search {0} ({1}) channels {2} type {3} from {4} to {5}", device.IPA, device.ResolvedIPA,
                        String.Join(",", device.chnl), device.SearchType, device.StartTime, device.EndTime);
                }
                // The search ends here, so Search and the quick-range buttons are turned on again.
                panel.SetPanelEnable(true);
            };
            panel.onAlarmlogQuery += (sender, e) =>
            {
                foreach (globalAlarmid almid in e.alarmid) Console.WriteLine("Alarm {0} unit {1}", almid.alarmid, almid.unit_id);
            };
            panel.onOpelogQuery += (sender, e) =>
            {
                Console.WriteLine("Operation log operators {0} clients {1} types {2}", String.Join(",", e.operatorlist.ToArray()),
                    String.Join(",", e.clientlist.ToArray()), String.Join(",", e.opetypelist.ToArray()));
            };
            panel.onErrorEvent += (sender, e) => Console.WriteLine("Error, EndReason {0}", panel.EndReason);

            Window window = new Window();
            // The list items fall back to white text, so the window is dark.
            window.Background = Brushes.Black;
            window.Content = panel;
            panel.onCloseRequest += (sender, e) => window.Close();
            app.Run(window);
        }
    }
}
