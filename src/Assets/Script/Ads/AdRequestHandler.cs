/*
 * Counts failed ad requests and permits requesting only when that count is a multiple of five,
 * including zero after a reset.
 */
using UnityEngine;

public class AdRequestHandler 
{
    int requeetFaildCounter;

    public AdRequestHandler()
    {

    }

    public void RequestFailed()
    {
        requeetFaildCounter++;
    }

    public void ResetRequestCount()
    {
        requeetFaildCounter = 0;
    }

    public bool ShouldRequest()
    {
        // Counts 0, 5 and 10 return true, while 1 to 4 return false.
        if (requeetFaildCounter % 5 == 0)
        {
            return true;
        }

        return false;
    }


    public void RegisterRetryRequestEvent()
    {
    }
}
