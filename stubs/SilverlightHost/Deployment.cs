// Stand-in for the Silverlight plug-in's deployment: the application's dispatcher, and the
// assembly parts of a package, which load an assembly from its bytes.
using System.IO;
using System.Reflection;
using System.Windows.Threading;

namespace System.Windows
{
    public sealed class Deployment
    {
        public static Deployment Current { get; } = new Deployment();

        /// <summary>
        /// The application's dispatcher; without an application, the calling thread's.
        /// </summary>
        public Dispatcher Dispatcher
        {
            get { return Application.Current != null ? Application.Current.Dispatcher : Dispatcher.CurrentDispatcher; }
        }
    }

    public class AssemblyPart
    {
        public string Source { get; set; }

        public Assembly Load(Stream assemblyStream)
        {
            var image = new MemoryStream();
            assemblyStream.CopyTo(image);
            return Assembly.Load(image.ToArray());
        }
    }
}
