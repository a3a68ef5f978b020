/*
 * Starts the WebAssembly client by building a default host, mounting Board on the #app element and
 * HeadOutlet after head, then running the host.
 */
using BlazorSquareWords.Shared;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;

namespace BlazorSquareWords
{
    public class Program
    {
        public static async Task Main(string[] args)
        {
            var builder = WebAssemblyHostBuilder.CreateDefault(args);
            builder.RootComponents.Add<Board>("#app");
            builder.RootComponents.Add<HeadOutlet>("head::after");
            await builder.Build().RunAsync();
        }
    }
}
