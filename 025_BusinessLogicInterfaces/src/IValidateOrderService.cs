/*
 * Checks cart items against a location and an optional pick-up time, answers with a bool in
 * ServiceResult and supports cancellation.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using Cart.Interfaces;

namespace BusinessLogic.Interfaces
{
    public interface IValidateOrderService
    {
        Task<ServiceResult<bool>> ValidateAsync(IEnumerable<ICartItem> cartItems, ILocationModel location,
            DateTime? selectedPickUpTime, CancellationToken cancellationToken);
    }
}
