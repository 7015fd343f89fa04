/*
 * General view-opened event: a view name with optional data of any type, which is null when left
 * out.
 */
namespace NORRATEC.Interfaces.Models.TaguchiModels
{
    public struct TaguchiOpenedViewEventModel
    {
        public string ViewName { get; }
        
        public object Data { get; }

        public TaguchiOpenedViewEventModel(string viewName, object data = null)
        {
            ViewName = viewName;
            Data = data;
        }
    }
}
