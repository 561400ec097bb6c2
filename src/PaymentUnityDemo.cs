/*
 * Its lifecycle methods are empty. checkResult1 and checkResult2 poll getResult for charge points
 * 1 and 2 and log the outcome: 1 means success, 2 failure, -1 no result yet, and anything else an
 * unknown code. CancelInvoke runs for every outcome except -1, so any pending Invoke on this
 * behaviour keeps going only while no result has arrived.
 */
using UnityEngine;

public class PaymentUnityDemo : MonoBehaviour
{

    bool isMusic = true;
    void Awake()
    {
        
    }


    void Start()
    {
       
    }


    void OnGUI()
    {
        
    }
    void Update()
    {

    }
    void checkResult1()
    {
        int result = PaymentSDK.getInstance.getResult(1);
        if (result==1)
        {
            Debug.Log("ChargePoint1 ChargeResult=SUCCESS");
            // CancelInvoke stops every pending Invoke on this behaviour, not only this method's.
            CancelInvoke();

        }
        else
            if (result == 2)
            {
                Debug.Log("ChargePoint1 ChargeResult=FAILED");
                CancelInvoke();
            }
            else if (result == -1) 
            {
                Debug.Log("ChargePoint1 ChargeResult=NORESULT");
            }
            else
            {
                 Debug.Log("ChargePoint1 ChargeResult=ORTHER_CODE");
                 CancelInvoke();
            }
    }
     void checkResult2()
    {
        int result = PaymentSDK.getInstance.getResult(2);
        if (result==1)
        {
            Debug.Log("ChargePoint2 ChargeResult=SUCCESS");
            CancelInvoke();

        }
        else
            if (result == 2)
            {
                Debug.Log("ChargePoint2 ChargeResult=FAILED");
                CancelInvoke();
            }
            else
            {
                // Same branching as checkResult1, written as a nested else.
                if (result == -1) 
                {
                    Debug.Log("ChargePoint2 ChargeResult=NORESULT");
                }
                else
                {
                    Debug.Log("ChargePoint2 ChargeResult=ORTHER_CODE");
                    CancelInvoke();
                }
            }
    }
   

}
