// Calls each job of SchoolRestClients once: dotnet run --project example -- <base url> <token> <card number> <image folder>
using System;
using System.Collections.Generic;
using System.Linq;
using IikoServerClients.Models;
using SchoolRestClients.Clients;
using SchoolRestClients.Models;
using Serilog;

// The four arguments are read by position, in the order the usage line gives, so fewer than four
// throw.
var (url, token, card, folder) = (args[0], args[1], args[2], args[3]);
var logger = new LoggerConfiguration().WriteTo.Console().CreateLogger();

// One ChildClient is kept because LockCard below reuses it.
var childClient = new ChildClient(url, token, logger);
var child = childClient.GetChild(card);
Console.WriteLine($"GetChild: {child.LastName} {child.FirstName}, class {child.SchoolClassNumber}{child.SchoolClassLiter}, balance {child.Balance}, card_blocked {child.CardBlocked}");
// Only the first photo is shown, and First throws if the pupil has none.
Console.WriteLine($"GetImagePath: {new ImageClient(folder, logger).GetImagePath(child.Photos.First().Url)}");

var order = new Order
{
    IikoId = Guid.NewGuid().ToString(), CheckoutOrderNumber = 1, CreatedAt = DateTimeOffset.Now, Total = 85.50m,
    Items = { new Position { Amount = 1, Product = new Product { IikoId = "p1", Name = "Сырники", Description = "" } } }
};
// SendOrder takes a list of orders and the card they are charged to, so the single order is
// wrapped in a one-item list.
Console.WriteLine($"SendOrder: {new OrderClient(url, token, logger).SendOrder(new List<Order> { order }, card)}");
var stores = new List<Store> { new() { IikoId = "s1", Name = "Кухня" }, new() { IikoId = "s2", Name = "Буфет" } };
Console.WriteLine($"SendStores: {new StoreClient(url, token, logger).SendStores(stores)}");
Console.WriteLine($"SetActiveStatus: {new StatusClient(url, token, logger).SetActiveStatus()}");
var locked = childClient.LockCard(card);
// GetChild is called again so that the line below prints the pupil as read after the lock.
child = childClient.GetChild(card);
Console.WriteLine($"LockCard: {locked}, balance {child.Balance}, card_blocked {child.CardBlocked}");
