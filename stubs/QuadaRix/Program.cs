// Stand-in für das Hauptprogramm QuadaRix, das der Launcher aktualisiert und startet: zeigt die
// Kommandozeile, die es bekam, im Fenstertitel und hängt sie an QuadaRix.log im Arbeitsverzeichnis an.
using System;
using System.IO;
using System.Windows.Forms;

static class Program
{
	[STAThread]
	static void Main(string[] args)
	{
		string commandLine = string.Join(" ", args);
		File.AppendAllText("QuadaRix.log", commandLine + Environment.NewLine);
		Application.Run(new Form { Text = "QuadaRix " + commandLine });
	}
}
