/*
 * Receives purchase results as string messages, where only "yes" leads to any call, and records
 * the ad-removal purchase in PlayerPrefs under RemoveAD. After recording it, it asks UIManager to
 * refresh through BuyADSuccessCallBack. m_Ctrl is found in the scene when not assigned and is used
 * by RecoverVipAccess.
 */
using UnityEngine;
using SimpleUIFrame;

public class ReceiveCallBack : MonoBehaviour {

    public NewGameCtrl m_Ctrl;

    // Use this for initialization
    void Start () {
        if(m_Ctrl == null)
        {
            m_Ctrl = FindObjectOfType<NewGameCtrl>();
        }
        
	}

    public void BuyADSuccessCallBack(string msg)
    {
        switch (msg)
        {
           
            case "yes":
                // The flag is written only while it is still 0, but the UI refresh runs either
                // way.
                if (CommonValue.GetInt(CommonValue.RemoveAD, 0) == 0)
                {
                    CommonValue.SetIntValue(CommonValue.RemoveAD, 1);
                }
                UpdateButton();
                break;
            case "no":
             
                break;
        }
    }

    void UpdateButton()
    {
        UIManager.Instance.BuyADSuccessCallBack();
    }

    public void BuyMotorSuccessCallback(string msg)
    {
        switch (msg)
        {
            case "yes":
                UnlockMotor();
                break;
    
            default:
                break;
        }
    }

    public void UnlockMotor()
    {

    }

    public  void BuyGoldSuccess(string msg)
    {
        switch (msg)
        {
            case "yes":
                AddCoins();
                break;
          
            default:
                break;
        }

    }

    void AddCoins()
    {
      
    }
    public void CheckIsBuyVip()
    {
        // Without checking any message, this sets RemoveAD to 1 for any stored value other than 1,
        // then refreshes the UI.
        if (CommonValue.GetInt(CommonValue.RemoveAD, 0) != 1)
        {
            CommonValue.SetIntValue(CommonValue.RemoveAD, 1);
        }
        UpdateButton();
    }

    void RecoverVipAccess()
    {
        // Looks the controller up again if Start did not find one or it has since been destroyed,
        // because a destroyed Unity object compares equal to null.
        if (m_Ctrl == null)
        {
            m_Ctrl = FindObjectOfType<NewGameCtrl>();
        }

        m_Ctrl.AllreadyBuyRMAD();
    }

}
