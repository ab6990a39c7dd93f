// Stands in for the program's Windows installer (the setup .exe the version check downloads and starts with
// /VERYSILENT). It installs nothing: it appends its path and arguments to $HOME/installer.log.
// Build: mcs -out:ZalleDorSetup.exe stubs/installer/Setup.cs plus a file giving
// [assembly: System.Reflection.AssemblyInformationalVersion("<the version the program list names>")].
using System;
using System.IO;

class Setup
{
    static void Main(string[] args)
    {
        File.AppendAllText(Path.Combine(Environment.GetEnvironmentVariable("HOME"), "installer.log"),
            typeof(Setup).Assembly.Location + " " + string.Join(" ", args) + "\n");
    }
}
