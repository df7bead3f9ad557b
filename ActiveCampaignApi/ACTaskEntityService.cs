/*
 * Manages deal tasks on the "dealTasks" resource: lists, lookups by activity type, per-deal
 * queries, and create, read, update and delete of single tasks. The two list overrides add
 * user_id=0 and then reuse the base paging methods, which read items from the JSON key equal to
 * the request resource. Create and edit build JSON by hand, include only the fields that are set,
 * and trim the trailing comma before closing the object. Create and delete throw on failure, while
 * edit reports failure through an APIResult.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ActiveCampaignApi
{
    public class ACTaskEntityService<TActivity> : PagingEntityService<TActivity>
    where TActivity : ACTask
    {
       

            public ACTaskEntityService(IActiveCampaignClient client) :
                  base(client, $"dealTasks")
            { }

            public async Task<IReadOnlyCollection<TActivity>> GetAllByType(string activityType, int? userId = 0)
            {
                // The {userId} and {type} placeholders are filled by the AddUrlSegment calls
                // below.
                var request = new RestRequest($"activities?user_id={{userId}}&type={{type}}", Method.GET);
                // A null userId becomes 0 through GetValueOrDefault, the same as the default
                // value.
                request.AddUrlSegment("userId", userId.GetValueOrDefault().ToString());
                request.AddUrlSegment("type", activityType);

                return await GetAllAsync(request);
            }

            /// <summary>
            /// This is the new API Method to get all tasks.  Since the orginal method in the base class uses GetAsync and
            /// GetAll which use the request and call the other methods in this class but overwite the limit and the sort
            /// we don't need to specify (limit=100 or this custom sort)
            /// </summary>
            /// <param name="start"></param>
            /// <param name="limit"></param>
            /// <param name="sort"></param>
            /// <returns></returns>
            public async override Task<PaginatedResponse<TActivity>> GetAsync(
                int start = 0,
                int limit = 100,
                Sort sort = null)
            {
                // The default limit here is 100, compared with 20 in the base class. user_id=0 is
                // added before delegating to the base request overload, which appends limit,
                // offset and sort.
                var request = new RestRequest($"{_Resource}", Method.GET);
                request.SetQueryParameter("user_id", "0");

                return await GetAsync(request, start, limit, sort);
            }

            public async override Task<IReadOnlyList<TActivity>> GetAllAsync(Sort sort = null)
            {
                var request = new RestRequest($"{_Resource}", Method.GET);
                // The base request loop that follows always pages 20 at a time, whatever limit
                // GetAsync would default to.
                request.SetQueryParameter("user_id", "0");

                return await GetAllAsync(request, sort);
            }


            public async Task<IReadOnlyCollection<ACTask>> GetTasksForDeal(int dealId)
            {
                var request = new RestRequest($"dealTasks", Method.GET);
                request.SetQueryParameter("filters[relid]", dealId.ToString());
                request.SetQueryParameter("filters[reltype]", "Deal");

                // One unlooped request filtered by relid and reltype; the result is whatever the
                // "dealTasks" array of that response holds.
                return JsonConvert.DeserializeObject<IReadOnlyCollection<ACTask>>(JObject.Parse(await _client.ExecuteRequestWithoutSerialize(request))["dealTasks"].ToString(), Converter.Settings);
            }

            /// <summary>
            /// Creates a new Task in ActiveCampaign
            /// </summary>
            /// <param name="acTask">tasktypeid is not required, and Relid is the dealid</param>
            /// <returns></returns>
            public async Task<int> AddTask(ACTask acTask)
            {
                char[] charsToTrim = { ',' };

                string jsonFields = @"{""dealTask"": { ";
                // A new task always gets status 0 and ownerType "deal", and relid is sent as a
                // quoted string.
                jsonFields += "\"status\":0,";
                jsonFields += "\"ownerType\":\"deal\",";
                jsonFields += $"\"relid\":\"{acTask.Relid.ToString()}\",";
                if (acTask.Title != null) { jsonFields += $"\"title\": {JsonConvert.ToString(acTask.Title)},"; }
                if (acTask.Note != null) { jsonFields += $"\"note\": {JsonConvert.ToString(acTask.Note)},"; }
                // The "yyyy-MM-ddTHH:mm:ss.fffffffK" format writes seven fractional digits and,
                // through K, an offset or Z depending on the value's Kind.
                if (acTask.DueDate.HasValue) { jsonFields += $"\"duedate\": \"{acTask.DueDate.Value.ToString("yyyy-MM-ddTHH:mm:ss.fffffffK")}\","; }
                if (acTask.Edate.HasValue) { jsonFields += $"\"edate\": \"{acTask.Edate.Value.ToString("yyyy-MM-ddTHH:mm:ss.fffffffK")}\","; }
                if (acTask.Assignee.HasValue) { jsonFields += $"\"assignee\": \"{acTask.Assignee.ToString()}\","; }
                if (acTask.AssignedDate.HasValue) { jsonFields += $"\"assigned_date\": \"{acTask.AssignedDate.Value.ToString("yyyy-MM-ddTHH:mm:ss.fffffffK")}\","; }
                // dealTasktype is the only optional field written without a trailing comma; the
                // TrimEnd below removes the comma left by any other final field.
                if (acTask.DealTasktype.HasValue) { jsonFields += $"\"dealTasktype\": \"{acTask.DealTasktype.ToString()}\""; }

                // Because status, ownerType and relid are always written, the object is never
                // empty.
                jsonFields = jsonFields.TrimEnd(charsToTrim) + "} }";

                var request = new RestRequest($"dealTasks", Method.POST);
                request.AddParameter("application/json", jsonFields, ParameterType.RequestBody);

                var response = await _client.ExecuteRequestNoPaging(request);

                if (response.Success) {
                    // On success Message holds the raw response body. Its "dealTask" object is
                    // deserialized and its Id returned, and Id.Value throws if that Id is null.
                    return JsonConvert.DeserializeObject<ACTask>(JObject.Parse(response.Message)["dealTask"].ToString(), Converter.Settings).Id.Value;
                }
                else
                {
                    throw new Exception($"Unexpected Error adding task: {response.Message}");
                }
            }

            /// <summary>
            /// Deletes the task as long as it matches the TaskId showing in ActiveCampaign
            /// </summary>
            /// <param name="TaskId"></param>
            /// <returns></returns>
            public async Task<bool> DeleteTask(int TaskId)
            {
                var request = new RestRequest($"dealTasks/{{taskid}}", Method.DELETE);
                request.AddUrlSegment("taskid", TaskId.ToString());

                var response = await _client.ExecuteRequestNoPaging(request);

                if (response.Success)
                {
                    // This branch is reached only on success, so it always returns true.
                    return response.Success;
                }
                else
                {
                    throw new Exception($"Unexpected Error deleting task: {response.Message}");
                }
            }

            public async Task<ACTask> GetTask(int TaskId)
            {
                var request = new RestRequest($"dealTasks/{{taskid}}", Method.GET);
                request.AddUrlSegment("taskid", TaskId.ToString());
                
                // A single task is read from the singular "dealTask" property of the response.
                return JsonConvert.DeserializeObject<ACTask>(JObject.Parse(await _client.ExecuteRequestWithoutSerialize(request))["dealTask"].ToString(), Converter.Settings);

            }

           /// <summary>
           /// Updates existing task in Active Campaign
           /// </summary>
           /// <param name="acTask">the tasktypeid is not required, task id is required.</param>
           /// <returns></returns>
            public async Task<APIResult> EditTask(ACTask acTask)
            {
            char[] charsToTrim = { ',' };

            // With no optional field set, nothing is trimmed and the body is {"dealTask": { } }.
            // Relid and ownerType are never sent on edit.
            string jsonFields = @"{""dealTask"": { ";
                if (acTask.Title != null) { jsonFields += $"\"title\": {JsonConvert.ToString(acTask.Title)},"; }
                // Status is written unquoted as a number, while assignee and dealTasktype are
                // quoted.
                if (acTask.Status != null) { jsonFields += $"\"status\":{acTask.Status.ToString()},"; }
                if (acTask.Note != null) { jsonFields += $"\"note\": {JsonConvert.ToString(acTask.Note)},"; }
                if (acTask.DueDate.HasValue) { jsonFields += $"\"duedate\": \"{acTask.DueDate.Value.ToString("yyyy-MM-ddTHH:mm:ss.fffffffK")}\","; }
                if (acTask.Edate.HasValue) { jsonFields += $"\"edate\": \"{acTask.Edate.Value.ToString("yyyy-MM-ddTHH:mm:ss.fffffffK")}\","; }
                if (acTask.Assignee.HasValue) { jsonFields += $"\"assignee\": \"{acTask.Assignee.ToString()}\","; }
                if (acTask.AssignedDate.HasValue) { jsonFields += $"\"assigned_date\": \"{acTask.AssignedDate.Value.ToString("yyyy-MM-ddTHH:mm:ss.fffffffK")}\","; }
                if (acTask.DealTasktype.HasValue) { jsonFields += $"\"dealTasktype\": \"{acTask.DealTasktype.ToString()}\""; }

                jsonFields = jsonFields.TrimEnd(charsToTrim) + "} }";

                var request = new RestRequest($"dealTasks/{{taskid}}", Method.PUT);
                // The task Id supplies the URL segment, so it must be set before calling.
                request.AddUrlSegment("taskid", acTask.Id.ToString());
                request.AddParameter("application/json", jsonFields, ParameterType.RequestBody);

                var response = await _client.ExecuteRequestNoPaging(request);
                    
                if (response.Success)
                {
                    return new APIResult(true);
                }

                // Failure is returned rather than thrown, unlike in AddTask and DeleteTask.
                return new APIResult(false, $"Unexpected Error Editing Task: {response.Message}");
            }
        


    }
}
