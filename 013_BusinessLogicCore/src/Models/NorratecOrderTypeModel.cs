/*
 * Immutable order type that copies id, description and future-ordering settings from a terminal
 * location order type, and exposes the flags and day limits through IFutureOrderingOrderType.
 */
using BusinessLogic.Interfaces.FutureOrdering;
using ApiService.DTO.OnlineOrder;

namespace BusinessLogic.Core.Models
{
    public class NorratecOrderTypeModel : IFutureOrderingOrderType
    {
        public int Id { get; }

        public string Description { get; }

        public bool IsEnabledForFutureOrdering { get; }

        public int? FutureOrderingMinDaysAhead { get; }

        public int? FutureOrderingMaxDaysAhead { get; }

        public NorratecOrderTypeModel(TerminalLocationOrderTypeModel orderTypeModel)
        {
            Id = orderTypeModel.Id;
            // Description comes from the DTO's TypeDescription.
            Description = orderTypeModel.TypeDescription;
            IsEnabledForFutureOrdering = orderTypeModel.IsEnabledForFutureOrdering;
            // Day limits stay null when the source gives none.
            FutureOrderingMinDaysAhead = orderTypeModel.FutureOrderingMinDaysAhead;
            FutureOrderingMaxDaysAhead = orderTypeModel.FutureOrderingMaxDaysAhead;
        }
    }
}
