/*
 * Checks localised texts looked up by key on the resource manager, and through the Strings wrapper
 * that XAML binds to.
 */
using Insurer.Analytics.SharedResources.Localisation;
using Xunit;

namespace Insurer.Analytics.Tests
{
    public class StringLibraryTests
    {
        [Fact]
        public void TextsComeBackByKeyAndThroughTheBindingWrapper()
        {
            // As LocalButton and LocalTextBlock look a key up.
            Assert.Equal("Logout", StringLibrary.ResourceManager.GetString("Logout"));
            Assert.Equal("Please Wait.....", StringLibrary.ResourceManager.GetString("PleaseWait"));

            // As XAML binds to Library.<Key> on a Strings instance.
            StringLibrary library = new Strings().Library;
            // The property is read by name through reflection, as a binding path would read it.
            Assert.Equal("Analysis Library", library.GetType().GetProperty("AnalysisLibrary").GetValue(library));
            Assert.Equal("Manage servers schema, create Optimized analysis", library.GetType().GetProperty("SchemaManagerDesc").GetValue(library));
        }

        [Fact]
        public void UnknownKeyGivesNull()
        {
            // ResourceManager.GetString returns null for a key that the resources do not contain.
            Assert.Null(StringLibrary.ResourceManager.GetString("NoSuchKey"));
        }
    }
}
