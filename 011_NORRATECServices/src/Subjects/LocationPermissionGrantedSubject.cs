/*
 * Publishes location permission info, starting from all three flags false, and drops any value
 * equal by == to the current one, so subscribers see only changes.
 */
using NORRATEC.Extensions.Subjects;
using NORRATEC.Interfaces.Models;

namespace NORRATEC.Services.Subjects
{
    public class LocationPermissionGrantedSubject : NorratecBehaviorSubject<GeolocationInfo>
    {
        public LocationPermissionGrantedSubject()
            : base(new GeolocationInfo(false, false, false))
        {
        }

        public override void OnNext(GeolocationInfo value)
        {
            if (Value == value)
            {
                return;
            }

            base.OnNext(value);
        }
    }
}
