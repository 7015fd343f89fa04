/*
 * Immutable view-opened event for a location screen, identified by the location's number and name.
 */
namespace NORRATEC.Interfaces.Models.TaguchiModels
{
    public readonly struct TaguchiLocationViewOpenedEventModel
    {
        private const string LocationViewName = "Location";
        
        /// <summary>
        /// Every instance, even a default one, reports the constant view name Location.
        /// </summary>
        public string ViewName => LocationViewName;
        
        public int LocationNo { get; }
        
        public string LocationName { get; }

        public TaguchiLocationViewOpenedEventModel(int locationNo, string locationName)
        {
            LocationNo = locationNo;
            LocationName = locationName;
        }
    }
}
