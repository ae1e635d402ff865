/*
 * Answers product questions from the host: the ids of the products on the host menu, and the first
 * of all products whose Number matches, or null when none does. Only menu ids limit what may be
 * offered, since the number lookup also finds products off the menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Plugin.App.Interfaces;
using Resto.Front.Api;
using Resto.Front.Api.Data.Assortment;

namespace Plugin.App.Services
{
    public class AssortmentService : IAssortmentService
    {
        private readonly IOperationService _operationService;

        public AssortmentService(IOperationService operationService)
        {
            _operationService = operationService;
        }

        public IReadOnlyList<Guid> GetProductIdsByHostRestraunt() => _operationService.GetHostMenu().Select(x => x.Id).ToList();

        public IProduct GetProductByNumber(string number) => _operationService.GetAllProducts().FirstOrDefault(x => x.Number == number);
    }
}
