/*
 * Holds one product of a favourite combo: its menu flow page, PLU, quantity and read-only lists of
 * additions, swaps, modifications and removals. One constructor maps a member favourite combo item
 * DTO, handing each child DTO to the matching modification or swap constructor. The other rebuilds
 * the same shape from the cached product and passes the modification type itself. In both
 * constructors a null source collection becomes an empty list, so none of the four lists is null
 * once the object is built.
 */
using ApiService.DTO.FavoriteCombos;
using BusinessLogic.Core.Cache;
using BusinessLogic.Core.Enums;
using BusinessLogic.Core.Models.Product;
using NORRATEC.Extensions.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BusinessLogic.Core.Models.MenuFlow
{
    public class NorratecFavoriteMenuFlowProduct
    {
        public int MenuFlowPageId { get; }
        public long Plu { get; }
        public int Quantity { get; }
        public IReadOnlyList<NorratecFavoriteProductModification> Additions { get; }
        public IReadOnlyList<NorratecFavoriteProductSwap> Swaps { get; }
        public IReadOnlyList<NorratecFavoriteProductModification> Modifications { get; }
        public IReadOnlyList<NorratecFavoriteProductModification> Removals { get; }

        public NorratecFavoriteMenuFlowProduct(MemberFavouriteComboItemModel memberFavouriteComboItemModel)
        {
            MenuFlowPageId = memberFavouriteComboItemModel.MenuFlowPageId;
            Plu = memberFavouriteComboItemModel.Plu;
            Quantity = memberFavouriteComboItemModel.Qty;
            // Additions, modifications and removals share NorratecFavoriteProductModification;
            // each child DTO goes to the constructor overload that accepts its type.
            Additions = memberFavouriteComboItemModel.MemberFavouriteComboItemAdditions?
                .Select(addition => new NorratecFavoriteProductModification(addition))
                .ToReadOnlyList()
                    ?? new List<NorratecFavoriteProductModification>().ToReadOnlyList();
            // Swaps use their own NorratecFavoriteProductSwap type rather than the shared
            // modification type.
            Swaps = memberFavouriteComboItemModel.MemberFavouriteComboItemSwaps?
                .Select(swap => new NorratecFavoriteProductSwap(swap))
                .ToReadOnlyList()
                    ?? new List<NorratecFavoriteProductSwap>().ToReadOnlyList();
            Modifications = memberFavouriteComboItemModel.MemberFavouriteComboItemModifications?
                .Select(modification => new NorratecFavoriteProductModification(modification))
                .ToReadOnlyList()
                    ?? new List<NorratecFavoriteProductModification>().ToReadOnlyList();
            Removals = memberFavouriteComboItemModel.MemberFavouriteComboItemRemovals?
                .Select(removal => new NorratecFavoriteProductModification(removal))
                .ToReadOnlyList()
                    ?? new List<NorratecFavoriteProductModification>().ToReadOnlyList();
        }

        /// <summary>
        /// Here the cached list an entry comes from decides which
        /// NorratecFavoriteProductModificationType is passed.
        /// </summary>
        public NorratecFavoriteMenuFlowProduct(CacheableNorratecFavoriteMenuFlowProduct product)
        {
            MenuFlowPageId = product.MenuFlowPageId;
            Plu = product.Plu;
            Quantity = product.Quantity;
            Additions = product.Additions?
                .Select(additionModel => new NorratecFavoriteProductModification(additionModel.Plu, NorratecFavoriteProductModificationType.Addition, additionModel.Quantity))
                .ToReadOnlyList()
                    ?? new List<NorratecFavoriteProductModification>().ToReadOnlyList();
            Swaps = product.Swaps?
                .Select(swap => new NorratecFavoriteProductSwap(swap.NewPlu, swap.OldPlu))
                .ToReadOnlyList()
                    ?? new List<NorratecFavoriteProductSwap>().ToReadOnlyList();
            Modifications = product.Modifications?
                .Select(modificationModel => new NorratecFavoriteProductModification(modificationModel.Plu, NorratecFavoriteProductModificationType.Modification, modificationModel.Quantity))
                .ToReadOnlyList()
                    ?? new List<NorratecFavoriteProductModification>().ToReadOnlyList();
            Removals = product.Removals?
                .Select(removalModel => new NorratecFavoriteProductModification(removalModel.Plu, NorratecFavoriteProductModificationType.Removal, null))
                .ToReadOnlyList()
                    ?? new List<NorratecFavoriteProductModification>().ToReadOnlyList();
        }
    }
}
