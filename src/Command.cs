/*
 * Holds one parsed command-line pair: an option name and the value that followed it.
 */
namespace ImageImporter.Client
{
    public class Command
    {
        public Command(string name, string property)
        {
            this.Name = name;
            this.Property = property;
        }

        public string Name { get; private set; }

        public string Property { get; private set; }
    }
}
