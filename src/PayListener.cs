/*
 * Receives a payment result string, splits it into a pay code and a result value, and passes both
 * to PayUtil.
 */
using UnityEngine;

public class PayListener : MonoBehaviour 
{
    public void OnPayResult(string result)
    {
        Debugger.LogError(result);
        string[] values = result.Split(Const.stringSplitSymble4, System.StringSplitOptions.RemoveEmptyEntries);
        if (values.Length != 2)
        {
            Debugger.Log("result error:" + result);
        }
        int paycode = int.Parse(values[0]);
        int success = int.Parse(values[1]);
        PayUtil.Instance.OnOrderFinish(paycode, success);
    }
}
