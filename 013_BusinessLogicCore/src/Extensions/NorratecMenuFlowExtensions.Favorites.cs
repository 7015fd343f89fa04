using System.Collections.Generic;
using System.Linq;
using BusinessLogic.Core.Models.MenuFlow;

namespace BusinessLogic.Core.Extensions
{
    public static partial class NorratecMenuFlowExtensions
    {
        /// <summary>
        /// Marks the menu flow with the first favourite of the same menu flow whose products and
        /// ingredient changes equal its selection; with no such favourite the mark is cleared.
        /// </summary>
        public static void TrySetFavoriteMenuFlow(this NorratecMenuFlow menuFlow,
            IEnumerable<NorratecFavoriteMenuFlow> favouriteMenuFlows)
        {
            menuFlow.FavoriteMenuFlow = favouriteMenuFlows.FirstOrDefault(favouriteMenuFlow =>
                favouriteMenuFlow.MenuFlowId == menuFlow.Id && menuFlow.IsSameAsFavorite(favouriteMenuFlow));
        }
    }
}
