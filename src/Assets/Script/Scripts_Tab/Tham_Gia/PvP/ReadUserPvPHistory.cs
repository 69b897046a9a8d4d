/*
 * Loads up to 50 PvP history records for the given id, starting at offset 0.
 */
using UnityEngine;
using System.Collections.Generic;
using BraroTo;
using BraroTo.Data;
using System;

public class ReadUserPvPHistory : RequestBehaviour<ReadPvPUserHistoryRequest, ReadPvPUserHistoryResponse>
{
    Action<List<PvPUserHistory>> result;
	Action<string> resultsString;

	public void Request(string id, Action<List<PvPUserHistory>> result, Action<string> resultsString)
    {
        this.result = result;
		this.resultsString = resultsString;
        var request = new ReadPvPUserHistoryRequest();
        request.id = id;
		request.skip = 0;
        request.limit = 50;
        PostRequest(request, 3, 1);
	}

    public override void OnError(string error)
    {
		resultsString(error);
    }

    public override void Process(ReadPvPUserHistoryResponse data)
    {
		// Null records count as failure before status is checked, so even a nonzero status then
		// reports "data null"; otherwise a nonzero status goes out as its raw number, e.g. 3
		// becomes "3".
		if (data != null && data.records!=null) {
			if (data.status == 0) {
				result (data.records);
			} else {
				resultsString (data.status + "");
			}
		} else {
			resultsString ("data null");
		}
    }
}
