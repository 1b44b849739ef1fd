/*
 * Builds one VpnCustomLocation per parsed location, pairing the location's Name with the Carrier
 * given at construction. A failed response returns before the list is created, so
 * VpnCustomLocations keeps whatever parsing left there.
 */
using System.Collections.Generic;
using Backend.UserApi.Model.Nodes;
using Backend.UserApi.Responses;

namespace Backend.UserApi.Mappers
{
    internal class LocationsResponseMapper : ResponseMapper<LocationsResponse>
    {
        private readonly Carrier carrier;

        public LocationsResponseMapper(Carrier carrier)
        {
            this.carrier = carrier;
        }

        internal override LocationsResponse FromResponse(string data)
        {
            LocationsResponse response = base.FromResponse(data);

            if (!response.IsSuccess) return response;

            response.VpnCustomLocations = new List<VpnCustomLocation>();

            // On success, Locations must be non-null or this loop throws; through Execute, that
            // exception becomes an error response.
            foreach (var location in response.Locations)
            {
                response.VpnCustomLocations.Add(
                    new VpnCustomLocation
                    {
                        Location = location.Name,
                        Carrier = carrier
                    });
            }

            return response;
        }
    }
}
