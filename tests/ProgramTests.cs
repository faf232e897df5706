/*
 * Exercises the image importer end to end by executing its assembly with command-line arguments,
 * then checking the JSON file it writes or the exception it raises. One test builds two temporary
 * source folders of empty image files, imports both into one target, and compares each record's
 * name, url and id; the other passes only two arguments.
 */
namespace ImageImporter.Client.Tests
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.IO;
    using global::System.Linq;
    using global::System.Web.Script.Serialization;
    using global::Xunit;

    /// <summary>
    /// Runs the program through its entry point, as a user starts it.
    /// </summary>
    public class ProgramTests
    {
        private static void Run(params string[] args)
        {
            // Runs the assembly's entry point in the current application domain, so an exception
            // thrown by the program reaches Assert.Throws directly.
            AppDomain.CurrentDomain.ExecuteAssembly(typeof(Program).Assembly.Location, args);
        }

        [Fact]
        public void ImportsEverySourceFolderIntoOneJsonList()
        {
            var root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(root, "cats"));
            Directory.CreateDirectory(Path.Combine(root, "dogs"));
            File.WriteAllText(Path.Combine(root, "cats", "a.jpg"), string.Empty);
            File.WriteAllText(Path.Combine(root, "cats", "b.png"), string.Empty);
            File.WriteAllText(Path.Combine(root, "dogs", "rex.gif"), string.Empty);
            var target = Path.Combine(root, "out.json");

            Run("-dir", "/img", "-source", Path.Combine(root, "cats"), "-source", Path.Combine(root, "dogs"), "-target", target);

            var images = new JavaScriptSerializer().Deserialize<List<Dictionary<string, object>>>(File.ReadAllText(target));
            // Each url joins the -dir value, the source folder's name and the file name, e.g.
            // /img, cats and a.jpg give /img/cats/a.jpg; sorting means output order is not
            // asserted.
            Assert.Equal(
                new[] { "a.jpg /img/cats/a.jpg", "b.png /img/cats/b.png", "rex.gif /img/dogs/rex.gif" },
                images.Select(image => $"{image["name"]} {image["url"]}").OrderBy(entry => entry));
            // Ids run 0 to 2 across both folders, one per file, in any order.
            Assert.Equal(new[] { 0, 1, 2 }, images.Select(image => (int)image["id"]).OrderBy(id => id));
            Directory.Delete(root, true);
        }

        [Fact]
        public void FewerThanFourArgumentsThrow()
        {
            var error = Assert.Throws<InvalidOperationException>(() => Run("-dir", "/img"));
            Assert.Equal("Invalid argument count!", error.Message);
        }
    }
}
