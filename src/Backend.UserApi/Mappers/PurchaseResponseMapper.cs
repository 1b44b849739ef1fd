/*
 * Marks the response as an error when the body lacks the exact text "result": and sets IsPurchased
 * only when Result is Ok. Because the check is textual, a space before the colon also counts as
 * missing.
 */
using Backend.UserApi.Model.Enums;
using Backend.UserApi.Responses;

namespace Backend.UserApi.Mappers
{
    internal class PurchaseResponseMapper : ResponseMapper<PurchaseResponse>
    {
        internal override PurchaseResponse FromResponse(string data)
        {
            PurchaseResponse response = base.FromResponse(data);

            if (!data.Contains("\"result\":"))
            {
                response.SetError("Response returned no result");
            }

            response.IsPurchased = response.Result == ResponseResult.Ok;
            return response;
        }
    }
}
