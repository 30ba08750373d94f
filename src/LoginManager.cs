/*
 * Posts the typed email and password to a login endpoint and parses the JSON reply into
 * LoginResponse. On status "success" it copies the balance, email and purchase flags into
 * GameDataManager.Instance, then loads the Hub scene. Update lets Tab switch between the two
 * fields and Enter act as the button. The button is disabled while a request is in flight, which
 * also blocks the Enter shortcut.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Networking;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// JsonUtility maps JSON keys to fields by exact name, so these field names must match the reply's
/// keys; keys that are absent leave the defaults.
/// </summary>
[System.Serializable]
public class LoginResponse {
    public string status;
    public string message;
    public string email;
    public string display_name;
    public int coin_balance;
    public bool[] purchased_items;
}

public class LoginManager : MonoBehaviour {
    public TMP_InputField emailInput;
    public TMP_InputField passwordInput;
    public Button loginButton;
    public TMP_Text statusText;

    private string loginEndpoint = "https://game-portal.example/wp-json/wccp/v1/login"; 
    
    private string apiKey = "YOUR_API_KEY";

    void Start() {
        loginButton.onClick.AddListener(OnLoginButtonClicked);
        // Focusing the email field at start gives the Tab toggle in Update a known starting point.
        if (emailInput != null) emailInput.Select();
    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.Tab)) {
            GameObject current = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
            // Tab only toggles when focus is on one of the two fields; any other selection is
            // ignored.
            if (current == emailInput.gameObject) {
                passwordInput.Select();
            } else if (current == passwordInput.gameObject) {
                emailInput.Select();
            }
        }

        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)) {
            // Checking interactable stops Enter from starting a second request while one is
            // pending.
            if (loginButton != null && loginButton.interactable) {
                OnLoginButtonClicked();
            }
        }
    }

    void OnLoginButtonClicked() {
        StartCoroutine(AttemptLogin());
    }

    IEnumerator AttemptLogin() {
        statusText.text = "Logging in...";
        loginButton.interactable = false;

        WWWForm form = new WWWForm();
        form.AddField("email", emailInput.text);
        form.AddField("password", passwordInput.text);

        using (UnityWebRequest www = UnityWebRequest.Post(loginEndpoint, form)) {
            www.SetRequestHeader("X-Api-Key", apiKey);
            yield return www.SendWebRequest();

            if (www.result != UnityWebRequest.Result.Success) {
                statusText.text = "Network Error: " + www.error;
            } else {
                string jsonResponse = www.downloadHandler.text;
                Debug.LogWarning("RAW SERVER RESPONSE: " + jsonResponse);
                LoginResponse data = JsonUtility.FromJson<LoginResponse>(jsonResponse);

                if (data != null && data.status == "success") {
                    statusText.text = "Welcome, " + data.display_name + "!";
                    
                    // Stores the server's purchased_items array as given, so its length follows
                    // the reply.
                    GameDataManager.Instance.InitializeData(data.coin_balance, data.email, data.purchased_items);
                    
                    SceneManager.LoadScene("Hub");
                } else {
                    // Any reply whose status is not "success" shows the server's message, or
                    // "Unknown error" if parsing gave null.
                    statusText.text = "Login Failed: " + (data != null ? data.message : "Unknown error");
                }
            }
        }
        // LoadScene takes effect later, not immediately, so this line still runs after a
        // successful login as well as after a failure.
        loginButton.interactable = true;
    }
}
