/*
 * Runs each SchoolRestClients client against the stub school server and checks both what the
 * client returns and what the stub's static School state then holds. Url is a static readonly
 * field, so the first use of the class starts the server and blocks until its port accepts
 * connections. Each test then builds its own clients from Url and the token. A wrong token or an
 * unknown card is used to check the false or null answer of each job.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using IikoServerClients.Models;
using SchoolRestClients.Clients;
using SchoolRestClients.Enums;
using SchoolRestClients.Models;
using Serilog;
using Xunit;

namespace SchoolRestClients.Tests
{
    // Each test runs the real clients against stubs/SchoolServer, started once in this process.
    // ChildCache shares MemoryCache.Default, so each test keeps a card of its own.
    public class JobTests
    {
        private const string Token = "secret";
        private static readonly string Url = StartServer();

        private static string StartServer()
        {
            // Binding to port 0 lets the operating system pick a free port. The listener is
            // stopped at once so that the server can bind that port itself.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var url = $"http://127.0.0.1:{port}/";
            var args = new[] { "--urls", url, "--Token", Token };
            // The stub's top-level program runs as the assembly entry point, with the URL and
            // token as command-line arguments. The thread is a background thread, so it does not
            // keep the test process alive.
            new Thread(() => typeof(School).Assembly.EntryPoint.Invoke(null, new object[] { args })) { IsBackground = true }.Start();
            // Polls every 100 ms until a TCP connection succeeds, which means the server is
            // listening. There is no time limit.
            while (true)
            {
                try
                {
                    new TcpClient("127.0.0.1", port).Dispose();
                    return url;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        [Fact]
        public void GetChildMapsTheServersPupilAndCachesIt()
        {
            var client = new ChildClient(Url, Token, Log.Logger);

            var child = client.GetChild("1001");

            Assert.Equal(("Анна", "Иванова", 4, "А"), (child.FirstName, child.LastName, child.SchoolClassNumber, child.SchoolClassLiter));
            Assert.Equal((Gender.NotDefined, ChildItemPaid.ON, 500m), (child.Gender, child.Paid, child.Balance));
            Assert.Equal(Url + "media/blank.png", child.Photos.Single().Url);
            // The second call returns the same instance, so it comes from the cache and not from a
            // new request.
            Assert.Same(child, client.GetChild("1001"));
            // For an unknown card the server answers 404, and GetChild throws this exception
            // instead of returning null.
            Assert.Equal("can't receive child", Assert.Throws<Exception>(() => client.GetChild("9999")).Message);
        }

        [Fact]
        public void LockCardBlocksTheCard()
        {
            var client = new ChildClient(Url, Token, Log.Logger);

            Assert.True(client.LockCard("1002"));
            Assert.True(client.GetChild("1002").CardBlocked);
            // For an unknown card LockCard returns false rather than throwing.
            Assert.False(client.LockCard("9998"));
        }

        [Fact]
        public void SendOrderIsKeptAndLowersTheBalance()
        {
            var client = new OrderClient(Url, Token, Log.Logger);
            var order = new Order
            {
                IikoId = "o1", CheckoutOrderNumber = 7, CreatedAt = DateTimeOffset.Now, Total = 120.25m,
                Items = { new Position { Amount = 2, Product = new Product { IikoId = "p1", Name = "Компот", Description = "" } } }
            };

            Assert.True(client.SendOrder(new List<Order> { order }, "1003"));
            Assert.Equal("o1", School.Orders["1003"].Single()["iiko_id"].GetValue<string>());
            // The server subtracts each order's total from the stored balance, so 179.75 means
            // card 1003 starts at 300 (300 − 120.25).
            Assert.Equal(179.75m, new ChildClient(Url, Token, Log.Logger).GetChild("1003").Balance);
            Assert.False(client.SendOrder(new List<Order> { order }, "9997"));
        }

        [Fact]
        public void SetActiveStatusSendsTheVersionWithTheToken()
        {
            Assert.True(new StatusClient(Url, Token, Log.Logger).SetActiveStatus());
            // The client sends the text "%releaseVersion%" as it stands.
            Assert.Equal("%releaseVersion%", School.Version);
            // With the wrong token the server's middleware answers 401, and SetActiveStatus
            // returns false.
            Assert.False(new StatusClient(Url, "wrong", Log.Logger).SetActiveStatus());
        }

        [Fact]
        public void SendStoresPutsTheStores()
        {
            var stores = new List<Store> { new() { IikoId = "s1", Name = "Кухня" }, new() { IikoId = "s2", Name = "Буфет" } };

            Assert.True(new StoreClient(Url, Token, Log.Logger).SendStores(stores));
            Assert.Equal(new[] { "Кухня", "Буфет" }, School.Stores.Select(store => store["name"].GetValue<string>()));
        }

        [Fact]
        public void GetImagePathDownloadsTheImageOnTheFirstCall()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            var client = new ImageClient(folder, Log.Logger);

            var path = client.GetImagePath(Url + "media/blank.png");

            // The image is saved under an ImageCache subfolder of the given folder and named after
            // the last segment of the URL.
            Assert.Equal(Path.Combine(folder, "ImageCache", "blank.png"), path);
            Assert.Equal(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "media", "blank.png")), File.ReadAllBytes(path));
            // While this exclusive FileShare.None handle is open, the second call cannot use the
            // file, and it returns null instead of throwing.
            using (File.Open(path, FileMode.Open, FileAccess.Read, FileShare.None))
                Assert.Null(client.GetImagePath(Url + "media/blank.png"));
            // The server answers 404 for a file it does not have, and GetImagePath returns null.
            Assert.Null(client.GetImagePath(Url + "media/missing.png"));
        }
    }
}
