/*
 * Contract for resolving an image URL to a locally cached file path.
 */
namespace SchoolRestClients.Clients
{
    public interface IImageClient
    {
        string GetImagePath(string url);
        void CachingFile(string url);
    }
}
