/*
 * Opens a local help or documentation page chosen by the first command-line argument, using a path
 * relative to the running executable's folder, and does nothing visible if the page is missing or
 * any exception occurs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace Obrotro.WorkflowStudio.HelpViewer {
    internal class Program {
        private static void Main(string[] args) {
            try {
                // Default page; it stays selected when there are no arguments, when the first is
                // "user", or when it matches no case.
                string basePath = "\\Documentation\\Help\\userGuide\\Default.htm";

                if (args.Length > 0) {
                    // Lowercasing makes the match case-insensitive, so "Admin" and "ADMIN" both
                    // pick the admin tutorial; any arguments after the first are ignored.
                    switch (args[0].ToLower()) {
                        case "user":
                            break;

                        case "admin":
                            basePath = "\\Documentation\\Help\\adminTutorial\\Default.htm";
                            break;

                        case "designer":
                            basePath = "\\Documentation\\Help\\designerTutorial\\Default.htm";
                            break;

                        case "community":
                            basePath = "\\Documentation\\Community.html";
                            break;

                        case "workflows":
                            basePath = "\\Documentation\\Workflows.html";
                            break;

                        case "jobs":
                            basePath = "\\Documentation\\Jobs.html";
                            break;

                        case "security":
                            basePath = "\\Documentation\\Security.html";
                            break;
                    }
                }

                // Each relative path starts with a backslash, so plain concatenation joins it to
                // the folder, e.g. C:\App plus \Documentation\Jobs.html gives
                // C:\App\Documentation\Jobs.html.
                var location = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + basePath;

                // When the file is absent, the program ends without starting anything or showing a
                // message.
                if (File.Exists(location)) {
                    Process.Start(location);
                }
            } catch {
            }
        }
    }
}
