/*
 * Sets up the PSDK manager in Awake, then gets the game level data service, reads its "Info" entry
 * as a dictionary and logs each key and value. If the service or the dictionary is null, it logs
 * an error and stops. Any exception thrown along the way is caught and logged, so it does not
 * escape Awake.
 */
using System;
using System.Collections.Generic;
using TabTale.Plugins.PSDK;
using UnityEngine;

public class DemoPsdkGldScript : MonoBehaviour
{
    #region Members
    
    /// <summary>
    /// Kept as a field after Awake; it stays null if setup fails or the service returns null.
    /// </summary>
    private IPsdkGameLevelData _gldController = null;
    
    #endregion
    
    #region Unity Methods
    
    // Use this for initialization
    private void Awake () 
    {
        if (PsdkSingleton<PSDKMgr>.Instance.Setup(null, null))
        {
            try
            {
                _gldController = PsdkSingleton<PSDKMgr>.Instance.GetGameLevelDataService();
                if(_gldController == null)
                {
                    Debug.LogError("GLD implementation is null.");
                    return;
                }

                IDictionary<string, object> gameLevelDataDictionary = _gldController.GetData("Info");

                if (gameLevelDataDictionary == null) 
                {
                    Debug.LogError("GLD plist is null.");
                    return;
                }
                
                Debug.Log("GLD File Contents:");
                foreach (KeyValuePair<string, object> stringObjectPair in gameLevelDataDictionary)
                {
                    Debug.Log(string.Format("GLD Key: {0}, GLD Value: {1}", stringObjectPair.Key, stringObjectPair.Value));
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }

        }
    }
    #endregion
}
