/*
 * Downloads content into a download result from either a System Uri or a Flurl Url. Only the Uri
 * overload makes the cancellation token optional.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Core.Abstractions;
using ApiService.Core.Authentication;
using ApiService.Core.Models;
using NORRATEC.Logging.Abstractions;
using Flurl;

namespace ApiService.Core.Interfaces
{
    public interface IStreamRequestHandler
    {
        Task<NorratecDownloadResult> GetAsync(Uri url, CancellationToken cancellationToken = default);

        Task<NorratecDownloadResult> GetAsync(Url url, CancellationToken cancellationToken);
    }
}
