/*
 * Holds one page of a menu flow: its products, which of them are selected, how many of each, and
 * whether the page's minimum and maximum quantities are met. Product instances either come from
 * the subclass through CreateProduct, sorted by DisplayIndex, or are passed in ready-made.
 * Selection and quantity changes go through the page. The page checks each product's parent page
 * and keeps its own instance of a product, looked up by id, in step with customised copies.
 * Completion is counted on non-excluded Products, while TotalPrice sums SelectedProducts.
 */
namespace BusinessLogic.Core.Models.MenuFlow
{
    using ApiService.DTO.Enums;
    using ApiService.DTO.MenuFlow;
    using BusinessLogic.Core.Extensions;
    using NORRATEC.Extensions.BaseObjects;
    using NORRATEC.Extensions.Collections;
    using NORRATEC.Extensions.Collections.Concurrent;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public abstract class NorratecMenuFlowPageModel : NotifyPropertyChanged
    {
        private bool _isEnabled;

        public NorratecMenuFlowPageModel(int orderId, MenuFlowPage originalMenuFlowPage, bool forbidRecipeCustomisation, bool hasPriceOverride)
        {
            // Must be set before Products is built, because CreateProduct receives PageId, which
            // reads OriginalMenuFlowPage.
            OriginalMenuFlowPage = originalMenuFlowPage;
            // CreateProduct is abstract and runs here before the derived constructor body, so
            // overrides cannot rely on state that body sets. A page with no products gets an empty
            // list.
            Products = originalMenuFlowPage
                .Products?
                .OrderBy(product => product.DisplayIndex)
                .Select(product => CreateProduct(product, PageId, forbidRecipeCustomisation, hasPriceOverride))
                .ToReadOnlyList() ?? new List<NorratecMenuFlowProduct>().AsReadOnly();
            OrderId = orderId;

            HasPriceOverride = hasPriceOverride;
            SelectedProducts = new ConcurrentObservableList<NorratecMenuFlowProduct>();

            // A page that already meets its quantity limits, such as one with no minimum, starts
            // enabled. Nothing here disables it again.
            if (IsCompleted)
            {
                IsEnabled = true;
            }
        }

        protected NorratecMenuFlowPageModel(int orderId, MenuFlowPage originalMenuFlowPage, IEnumerable<NorratecMenuFlowProduct> products, IEnumerable<NorratecMenuFlowProduct> selectedProducts)
        {
            OriginalMenuFlowPage = originalMenuFlowPage;
            OrderId = orderId;
            Products = products.ToReadOnlyList();
            SelectedProducts = new ConcurrentObservableList<NorratecMenuFlowProduct>(selectedProducts);
            // In this constructor the flag is derived: it is true if any supplied product carries
            // a price override.
            HasPriceOverride = products.Any(product => product.HasPriceOverride);

            if (IsCompleted)
            {
                IsEnabled = true;
            }
        }

        protected abstract NorratecMenuFlowProduct CreateProduct(MenuFlowProduct product, int parentPageId, bool forbidRecipeCustomization, bool hasPriceOverride);

        public int OrderId { get; }

        public bool HasPriceOverride { get; }

        public int? PageNo => OriginalMenuFlowPage.PageNo;

        /// <summary>
        /// A page is required only when its minimum is above zero. A null minimum counts as 0.
        /// </summary>
        public bool IsRequired => PageMinQuantity.GetValueOrDefault() > 0;

        public int PageId => OriginalMenuFlowPage.PageIdentifier;

        public string PageTitle => OriginalMenuFlowPage.PageName;

        public string PageFriendlyName => OriginalMenuFlowPage.PageDescription;

        public int? PageMinQuantity => OriginalMenuFlowPage.PageMinQuantity;

        public bool HideFromKiosk => OriginalMenuFlowPage.HideFromKiosk;

        public DisplayGroupDisplayStyle DisplayStyle => OriginalMenuFlowPage.DisplayStyle;

        public MenuFlowPage OriginalMenuFlowPage { get; }

        public int? PageMaxQuantity
        {
            get
            {
                // A missing, zero or negative maximum means no upper limit and is returned as
                // null.
                if (OriginalMenuFlowPage.PageMaxQuantity.GetValueOrDefault() <= 0)
                {
                    return null;
                }

                return OriginalMenuFlowPage.PageMaxQuantity;
            }
        }

        public IReadOnlyList<NorratecMenuFlowProduct> Products { get; protected set; }

        public ConcurrentObservableList<NorratecMenuFlowProduct> SelectedProducts { get; }

        /// <summary>
        /// Products whose ProductExclusionState is anything but None are left out of counting.
        /// </summary>
        public IEnumerable<NorratecMenuFlowProduct> AvailableProducts => Products?
                                                                    .Where(product => product.ProductExclusionState == ProductExclusionState.None);

        public decimal TotalPrice => SelectedProducts.Sum(product => product.TotalPrice);

        /// <summary>
        /// Sums quantities on Products rather than SelectedProducts, so the page's own instances,
        /// updated by id, decide completion.
        /// </summary>
        public int ProductsQuantity => AvailableProducts.Sum(product => product.Quantity);

        public bool CanRemoveProducts => ProductsQuantity > 0;

        /// <summary>
        /// A comparison against a null limit is false, so a missing bound never blocks completion.
        /// Example: with min 1 and max 3, quantity 0 is incomplete, 1 to 3 is complete, and 4 is
        /// incomplete.
        /// </summary>
        public bool IsCompleted =>
            !(ProductsQuantity < PageMinQuantity) &&
            !(ProductsQuantity > PageMaxQuantity);

        public bool IsAnySelected => ProductsQuantity > 0;

        /// <summary>
        /// Example: a minimum of 2 with one product counted gives 1. At or above the minimum the
        /// result stays 0.
        /// </summary>
        public int RequiredToComplete => Math.Max(0, PageMinQuantity.GetValueOrDefault() - ProductsQuantity);

        /// <summary>
        /// Swapping the product is allowed only on a single-choice page with exactly one selection.
        /// </summary>
        public bool CanChangeProduct => PageMaxQuantity == 1 && SelectedProducts.Count == 1;

        public bool IsEnabled
        {
            get => _isEnabled;
            set => SetProperty(ref _isEnabled, value);
        }

        public bool CanAddMoreProducts(int additionalQuantity = 1)
        {
            if (PageMaxQuantity.HasValue)
            {
                // Example: with max 3 and 2 already counted, adding 1 reaches 3 and is allowed,
                // but adding 2 is not.
                return ProductsQuantity + additionalQuantity <= PageMaxQuantity.Value;
            }

            return true;
        }

        /// <summary>
        /// Each product goes back to its quantity from the source data, not necessarily zero,
        /// before the selection list is emptied.
        /// </summary>
        public void UnselectAllProducts()
        {
            foreach (var product in Products)
            {
                product.ResetQuantity();
            }

            SelectedProducts.Clear();
        }

        public bool CanIncreaseProductQuantity(NorratecMenuFlowProduct product, int additionalQuantity = 1)
        {
            // Both the page's maximum and the product's own maximum must allow the increase.
            ThrowIfPageIdsNotMatch(product);

            return CanAddMoreProducts(additionalQuantity) &&
                   product.CanIncreaseQuantity(additionalQuantity);
        }

        public bool SelectProduct(NorratecMenuFlowProduct product, int additionalQuantity = 1)
        {
            // Zero and negative quantities are rejected before any state changes.
            if (additionalQuantity < 1)
            {
                throw new ArgumentException("Values below zero are not allowed", nameof(additionalQuantity));
            }

            ThrowIfPageIdsNotMatch(product);

            // Grid and card-select pages keep a single choice, so earlier selections are removed
            // and their page quantities lowered first. If the increase below then fails, they stay
            // removed.
            if (DisplayStyle is DisplayGroupDisplayStyle.Grid or DisplayGroupDisplayStyle.CardSelect && SelectedProducts.Any())
            {
                RemoveAllSelectedProducts();
            }

            var canIncreaseQuantity = IncreaseProductQuantity(product, additionalQuantity);

            if (!canIncreaseQuantity)
            {
                return false;
            }

            // The product is added only after a successful increase, and only once per instance.
            AddSelectedProduct(product);

            return true;
        }

        /// <summary>
        /// Used when page supports multiple products at once with quantities (for a single product)
        /// </summary>
        /// <param name="product">Product to select</param>
        /// <param name="additionalQuantity">Amount of product to add</param>
        /// <returns>Boolean value indicating if selection operation was successful</returns>
        public bool IncreaseProductQuantity(NorratecMenuFlowProduct product, int additionalQuantity = 1)
        {
            if (!CanIncreaseProductQuantity(product, additionalQuantity))
            {
                return false;
            }

            // For a customised copy of a product the page's own instance, found by id, is raised
            // too, so the page counts it.
            if (product.CanCustomize && GetProductById(product.Id) != product)
            {
                IncreaseProductQuantity(product.Id, additionalQuantity);
            }

            // IncreaseQuantity checks the product's own maximum again and does nothing if it would
            // be exceeded.
            product.IncreaseQuantity(additionalQuantity);

            return true;
        }

        public void DecreaseProductQuantity(NorratecMenuFlowProduct product)
        {
            ThrowIfPageIdsNotMatch(product);

            // Going down from 1 removes the product from the selection entirely instead of leaving
            // it at 0.
            if (product.Quantity == 1)
            {
                UnselectProduct(product);
                return;
            }

            // As with increases, a customised copy also lowers the page's own instance, found by
            // id.
            if (product.CanCustomize && GetProductById(product.Id) != product)
            {
                DecreaseProductQuantity(product.Id);
            }

            // Does nothing if this would go below the product's MinimumQuantity.
            product.DecreaseQuantity();
        }

        public void UnselectProduct(NorratecMenuFlowProduct product)
        {
            ThrowIfPageIdsNotMatch(product);

            RemoveSelectedProduct(product);
        }

        protected virtual void RemoveSelectedProduct(NorratecMenuFlowProduct product)
        {
            // The page's instance, found by id, is lowered by the whole quantity of the product
            // passed in. The decrease is skipped if it would go below that instance's minimum.
            DecreaseProductQuantity(product.Id, product.Quantity);

            var productReference = product;

            // The caller may hold a different instance with the same id, so fall back to matching
            // by id; null if none is selected.
            if (!SelectedProducts.Contains(productReference))
            {
                productReference = GetSelectedProductById(product.Id);
            }

            if (productReference is not null && SelectedProducts.Contains(productReference))
            {
                SelectedProducts.Remove(productReference);
            }
        }

        private void AddSelectedProduct(NorratecMenuFlowProduct product)
        {
            // Contains keeps the same product from appearing twice in the selection.
            if (!SelectedProducts.Contains(product))
            {
                SelectedProducts.Add(product);
            }
        }

        private void RemoveAllSelectedProducts()
        {
            // Iterates over a copy because the loop removes items from SelectedProducts.
            foreach (var selectedProduct in SelectedProducts.ToList())
            {
                DecreaseProductQuantity(selectedProduct.Id, selectedProduct.Quantity);
                SelectedProducts.Remove(selectedProduct);
            }
        }

        private void DecreaseProductQuantity(long productId, int quantityToDecrease = 1)
        {
            var product = GetProductById(productId);
            product.DecreaseQuantity(quantityToDecrease);
        }

        private void IncreaseProductQuantity(long productId, int additionalQuantity = 1)
        {
            var product = GetProductById(productId);
            product.IncreaseQuantity(additionalQuantity);
        }

        private NorratecMenuFlowProduct GetProductById(long productId)
        {
            // First throws InvalidOperationException when no product has the id, so ids must come
            // from this page's Products.
            return Products.First(x => x.Id == productId);
        }

        private NorratecMenuFlowProduct GetSelectedProductById(long productId)
        {
            // Returns null when no selected product has the id.
            return SelectedProducts.FirstOrDefault(x => x.Id == productId);
        }

        private void ThrowIfPageIdsNotMatch(NorratecMenuFlowProduct product)
        {
            if (product is null)
            {
                throw new ArgumentNullException(nameof(product), "Product cannot be null");
            }

            // Products built for another page are refused, so their quantities are never counted
            // on the wrong page.
            if (product.ParentPageId != PageId)
            {
                throw new ArgumentException("This product doesn't belong to this page", nameof(product));
            }
        }
    }
}
