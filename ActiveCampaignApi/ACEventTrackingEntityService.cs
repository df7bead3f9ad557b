/*
 * Creates event tracking events by posting a name to "eventTrackingEvents" and returns the
 * client's APIResult unchanged. Listing is inherited from the paging base.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;

namespace ActiveCampaignApi
{
    public class ACEventTrackingEntityService<TEventTrackingEvent> : PagingEntityService<TEventTrackingEvent>
    where TEventTrackingEvent : ACEventTrackingEvent
    {
        public ACEventTrackingEntityService(IActiveCampaignClient client) :
               base(client, $"eventTrackingEvents")
        { }

        public async Task<APIResult> AddEvent(ACEventTrackingEvent acEventTrackingEvent)
        {
          // Only Name is sent, escaped by JsonConvert.ToString. A name of Signup gives
          // {"eventTrackingEvent": { "name": "Signup" } }.
          string jsonFields = $@"{{""eventTrackingEvent"": {{ ""name"": {JsonConvert.ToString(acEventTrackingEvent.Name)} }} }}";
          var request = new RestRequest("eventTrackingEvents", Method.POST);
          request.AddParameter("application/json", jsonFields, ParameterType.RequestBody);

          return await _client.ExecuteRequestNoPaging(request);
        }
    }
}
