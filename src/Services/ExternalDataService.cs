/*
 * Order external data through the host. A read goes straight to the host. A write opens an edit
 * session, adds the value and submits it with the credentials given at construction, so nothing
 * changes until SubmitChanges.
 */
using Plugin.App.Interfaces;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Security;

namespace Plugin.App.Services
{
    public class ExternalDataService : IExternalDataService
    {
        private readonly IOperationService _operationService;
        private readonly ICredentials _credentials;

        public ExternalDataService(IOperationService operationService, ICredentials credentials)
        {
            _operationService = operationService;
            _credentials = credentials;
        }

        /// <summary>
        /// The in-memory host gives null for a key that is absent.
        /// </summary>
        public string TryGetOrderExternalData(string key, IOrder order) => _operationService.TryGetOrderExternalDataByKey(order, key);

        public void SetOrderExternalData(string key, string value, IOrder order)
        {
            var editSession = _operationService.CreateEditSession();
            editSession.AddOrderExternalData(key, value, order);
            _operationService.SubmitChanges(editSession, _credentials);
        }
    }
}
