/*
 * Thin typed wrappers over ApiDataStore, one per backend resource, each tying one method to a
 * relative path and HTTP verb. View models and pages obtain them through DependencyService.Get
 * rather than creating them. ICloseApplication is resolved the same way, with each platform
 * supplying its own class.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using FieldLinkMobile.Models;

namespace FieldLinkMobile.Services
{
    public class ChainDataStore : ApiDataStore
    {
        public Task<IEnumerable<Chain>> GetChainsAsync(CancellationToken cancellationToken)
        {
            return GetAsync<IEnumerable<Chain>>("chains", cancellationToken);
        }
    }

    public class ValidationDataStore : ApiDataStore
    {
        /// <summary>
        /// The reply is read as a JSON boolean; an HTTP failure throws instead of returning false.
        /// </summary>
        public Task<bool> ValidateChainStoreAsync(ChainStoreValidateRequest request, CancellationToken cancellationToken)
        {
            return PostAsync<bool>("chains/validate", request, cancellationToken);
        }
    }

    public class BookSettingDataStore : ApiDataStore
    {
        public Task<IEnumerable<BookSetting>> GetBookSettingsAsync(StoreFixtureTitleRequest request, CancellationToken cancellationToken)
        {
            // The request keeps its property names as written (RetailerID, ItemNumber, LocationID)
            // in the JSON. A null reply body returns null, which SplitViewPageViewModel treats as
            // no match.
            return PostAsync<IEnumerable<BookSetting>>("booksettings", request, cancellationToken);
        }
    }

    public class AccountDataStore : ApiDataStore
    {
        public Task<bool> SignInAsync(string userName, string password, CancellationToken cancellationToken)
        {
            // An anonymous object, so the JSON fields are named UserName and Password.
            return PostAsync<bool>("account/signin", new { UserName = userName, Password = password }, cancellationToken);
        }
    }

    public interface IErrorLogDataStore
    {
        Task LogErrorAsync(ErrorLog errorLog);
    }

    public class ErrorLogDataStore : ApiDataStore, IErrorLogDataStore
    {
        public Task LogErrorAsync(ErrorLog errorLog)
        {
            // Typed as object because the reply is discarded. CancellationToken.None means callers
            // cannot cancel the post.
            return PostAsync<object>("errorlogs", errorLog, CancellationToken.None);
        }
    }

    /// <summary>
    /// Registered with the other stores; nothing uses it yet.
    /// </summary>
    public class ScanErrorDataStore
    {
    }

    /// <summary>
    /// Closes the app; each platform implements it.
    /// </summary>
    public interface ICloseApplication
    {
        void CloseApp();
    }
}
