/*
 * Keeps a local cache of images in an ImageCache folder under the given storage path, naming each
 * file after the last segment of its URL. GetImagePath returns the cached path and downloads the
 * file first on a miss. CachingFile downloads through a short-lived RestClient, writes the raw
 * bytes, and logs any failure instead of throwing it. A cached file that another handle holds open
 * yields null rather than a path.
 */
using System;
using System.IO;
using RestSharp;
using Serilog;

namespace SchoolRestClients.Clients
{
    public class ImageClient : IImageClient
    {
        private readonly ILogger Logger;
        private readonly String _cacheDirFullPath;

        public ImageClient(String storageFolderPath, ILogger logger)
        {
            Logger = logger;
            _cacheDirFullPath = Path.Combine(storageFolderPath, Consts.ImageCacheFolder);
        }

        public string GetImagePath(string url)
        {
            // The cache key is only the file name, so two URLs ending in the same name, from any
            // host or folder, share one cache file.
            var filePath = GetFilePathFromCache(Path.GetFileName(url));
            if (filePath == null)
            {
                CachingFile(url);
                // This checks the cache again after the download. If the download failed, the file
                // is still absent and null is returned.
                filePath = GetFilePathFromCache(Path.GetFileName(url));
            }
            else
            {
                var info = new FileInfo(filePath);
                // A file that cannot be opened exclusively, for example one still being written by
                // another download, yields null.
                if (IsFileLocked(info))
                    return null;
            }
            return filePath;
        }

        public void CachingFile(string url)
        {
            try
            {
                Logger.Information($"Download file from {url}");
                if (!Directory.Exists(_cacheDirFullPath))
                    Directory.CreateDirectory(_cacheDirFullPath);
                var downloadMediaFullPath = Path.Combine(_cacheDirFullPath, Path.GetFileName(url));

                TryDownloadImage(url, downloadMediaFullPath);
                Logger.Information($"File was download from {url}");
            }
            catch (Exception e)
            {
                Logger.Error(e, e.Message);
            }
        }

        private string GetFilePathFromCache(string fileName)
        {
            if (!Directory.Exists(_cacheDirFullPath))
                return null;

            var cacheFileFullPath = Path.Combine(_cacheDirFullPath, fileName);
            return File.Exists(cacheFileFullPath)
                ? cacheFileFullPath
                : null;
        }

        private void TryDownloadImage(string url, string filePath)
        {
            var uri = new Uri(url);

            // Splits the URL into scheme, host and port for the client, and the path for the
            // request. LocalPath excludes any query string, so a query string is not sent.
            var baseUrl = uri.Scheme + "://" + uri.Authority;
            var photoUrl = uri.LocalPath;

            var restClient = new RestSharp.RestClient(baseUrl);
            var response = restClient.ExecuteGetAsync(
                new RestSharp.RestRequest(photoUrl) { Timeout = Consts.ImageClientTimeOut }).Result;
            if (response.ErrorException != null)
                throw response.ErrorException;
            File.WriteAllBytes(filePath, response.RawBytes);
            restClient.Dispose();
        }

        private bool IsFileLocked(FileInfo file)
        {
            FileStream stream = null;

            try
            {
                // Opening read-write with FileShare.None throws IOException while another handle
                // is open, and that is the signal that the file is locked.
                stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                return true;
            }
            finally
            {
                stream?.Close();
            }

            return false;
        }
    }
}
