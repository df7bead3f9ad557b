/*
 * Posts a note to "notes" and turns the client result into a new APIResult that carries the
 * response message only on failure.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Threading.Tasks;

namespace ActiveCampaignApi
{
    public class ACNoteEntityService<TNote> : PagingEntityService<TNote>
    where TNote : ACNote
    {
       
        public ACNoteEntityService(IActiveCampaignClient client) :
              base(client, $"notes")
        { }

        public async Task<APIResult> AddNote(ACNote acNote)
        {

            String jsonFields = @"{""note"": { ";
            jsonFields += $"\"note\": {JsonConvert.ToString(acNote.Note)},";
            // Relid is written as a bare JSON number, and reltype is fixed to "Deal", so every
            // note built here is attached to a deal.
            jsonFields += $"\"relid\": {acNote.Relid.ToString()},";
            // The doubled braces in the interpolated string emit the literal "} }" that closes
            // both the note and its wrapper.
            jsonFields += $"\"reltype\": \"Deal\" }} }}";


            var request = new RestRequest($"notes", Method.POST);
            request.AddParameter("application/json", jsonFields, ParameterType.RequestBody);

            var response = await _client.ExecuteRequestNoPaging(request);

            if (response.Success)
            {
                return new APIResult(true);
            }

            return new APIResult(false, response.Message);

        }
    }
}
