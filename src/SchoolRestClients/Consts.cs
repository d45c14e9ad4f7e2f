namespace SchoolRestClients
{
    internal class Consts
    {
        /// <summary>
        /// Lifetime of a cached child, in seconds.
        /// </summary>
        public const int ChildCacheIntervalSeconds = 60;

        /// <summary>
        /// Папка для хранения изображений
        /// </summary>
        public const string ImageCacheFolder = "ImageCache";
        /// <summary>
        /// Image download timeout in milliseconds.
        /// </summary>
        public const int ImageClientTimeOut = 10000;

    }
}
