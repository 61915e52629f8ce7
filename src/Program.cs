/*
 * Replaces an installed RetailGraph with a package from a given folder: stops a running copy,
 * opens the installed product's cached package and waits for it to exit, then runs the new package
 * passively into the target folder, waits, and starts the installed executable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Management;
using System.Diagnostics;
using System.Windows.Forms;

namespace UpdateVersion
{
    class Program
    {
        static void Main(string[] args)
        {            
            if (args.Length > 0)
            {
                System.Diagnostics.Process[] pro = System.Diagnostics.Process.GetProcessesByName("RetailGraph");
                pro.FirstOrDefault()?.Kill();
                // Because args[1] is also read, two arguments are expected: the folder holding
                // Retailgraph.msi, then the install folder.
                string msiLocale = args[0];
                string installLocale = args[1];
                ManagementObjectSearcher query = new ManagementObjectSearcher("select PackageCache from Win32_Product where Caption='RetailGraph'");
                ManagementObjectCollection oReturnCollection = query.Get();               
                ManagementBaseObject[] results = new ManagementBaseObject[2];    
                oReturnCollection.CopyTo(results, 0);
                // With no matching product, results[0] stays null and the cached package step is
                // skipped.
                string msiFile = results[0]?["PackageCache"].ToString();
                Process msiProcess = msiFile == null ? null : Process.Start(msiFile);
                while (msiProcess?.HasExited == false)
                {
                    // Polls every 250 ms, pumping window messages, until that process exits.
                    Application.DoEvents();
                    Thread.Sleep(250);
                }
                string param = "/passive TARGETDIR=\"" + installLocale + "\"";
                Process installProcess = Process.Start(msiLocale + "\\Retailgraph.msi", param);                
              while (!installProcess.HasExited)
                {
                    Application.DoEvents();
                    Thread.Sleep(250);
                }
                // No separator is added, so installLocale needs a trailing backslash: C:\App\
                // gives C:\App\RetailGraph.exe.
                System.Diagnostics.Process.Start(installLocale + "RetailGraph.exe");
            }
        }
    }
}
