/*
 * Builds a JSON array of image entries from command-line options and writes it to a file.
 * Arguments are read as name-value pairs and handled strictly in the given order. A dir value sets
 * the URL prefix for later source folders, each source folder adds one entry per file, and target
 * writes everything gathered so far.
 */
namespace ImageImporter.Client
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.IO;
    using global::System.Linq;
    using global::System.Web.Script.Serialization;

    public class Program
    {
        /// <summary>
        /// At least two name-value pairs are required.
        /// </summary>
        private const int ARGUMENT_LENGTH = 4;

        private const string INVALID_ARGUMENT_COUNT_EXCEPTION_MESSAGE = "Invalid argument count!";

        private static void Main(string[] args)
        {
            DateTime startTime = DateTime.Now;
            if (args.Length < ARGUMENT_LENGTH)
            {
                throw new InvalidOperationException(INVALID_ARGUMENT_COUNT_EXCEPTION_MESSAGE);
            }

            var commands = new List<Command>();

            for (int i = 0; i < args.Length; i += 2)
            {
                // Drops the first character of each name, so "-source" becomes "source"; the value
                // is the next argument.
                commands.Add(new Command(args[i].Remove(0, 1), args[i + 1]));
            }

            var resultJson = new List<string>();
            // Stays empty until a dir command, so earlier sources get URLs that start with a
            // slash.
            var currentPath = string.Empty;
            foreach (var command in commands)
            {
                switch (command.Name)
                {
                    case "source":
                        var serializer = new JavaScriptSerializer();
                        var filePaths = Directory.GetFiles(command.Property);
                        // Slot 0 holds the opening bracket, added once; target reads it from
                        // there.
                        if (resultJson.Count == 0)
                        {
                            resultJson.Add($"[{Environment.NewLine}");
                        }

                        // The id runs on across source folders, so each entry of the list has its own.
                        for (int i = 0; i < filePaths.Length; i++)
                        {
                            var image = Path.GetFileName(filePaths[i]);
                            // The id is taken before adding, so with only the bracket present the
                            // first image gets 0, the next 1.
                            var imageData = serializer.Serialize(new { id = resultJson.Count - 1, name = image, url = $"{currentPath}/{new DirectoryInfo(command.Property).Name}/{image}" });
                            resultJson.Add($"\t{imageData}");
                        }
                        break;
                    case "target":
                        // Writes the bracket, the entries joined by comma and newline with doubled
                        // backslashes made single, then the closing bracket.
                        File.WriteAllText(
                            command.Property,
                            resultJson[0] + string.Join($",{Environment.NewLine}", resultJson.GetRange(1, resultJson.Count - 1)).Replace(@"\\", @"\") + $"{Environment.NewLine}]"
                            );
                        break;
                    case "dir":
                        currentPath = command.Property;
                        break;
                }
            }

            DateTime endTime = DateTime.Now;
            Console.WriteLine($"Succesfuly Imported Images!{Environment.NewLine}Elapsed Time: {endTime - startTime}");
        }
    }
}
