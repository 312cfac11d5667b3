/*
 * Declares one contract: produce a query text fragment as a string.
 */
namespace Insurer.Analytics.DataProvider.Model
{
    public interface IQueryRenderer
    {
        string Render();
    }
}
