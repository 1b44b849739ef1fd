/*
 * Overrides FromResponse only to call the base parser, so it behaves exactly like the default
 * mapping.
 */
using Backend.UserApi.Responses;

namespace Backend.UserApi.Mappers
{
    internal class FeedbackResponseMapper : ResponseMapper<FeedbackResponse>
    {
        internal override FeedbackResponse FromResponse(string data)
        {
            return base.FromResponse(data);
        }
    }
}
