// The game's scenes, built in code from the scripts in src/ and wired as the editor does: fields set, buttons
// pointed at scripts' public methods, and a blank AudioClip, named as the sound, for each sound played.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The keys are the names that Engine.Load and SceneManager.LoadScene accept, and each value
    /// builds its scene's objects when that scene loads.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes["Main_Menu"] = MainMenu;
        Engine.Scenes["Hub"] = Hub;
        Engine.Scenes["Game_1"] = Archery;
        Engine.Scenes["Game_2"] = RatCage;
        Engine.Scenes["Game_3"] = Tomahawk;
        Engine.Scenes["Wheel"] = Wheel;
    }

    static void MainMenu()
    {
        // These builders run inside Engine.Load while it is building. The Awake calls that
        // AddComponent and SetActive would trigger therefore wait until the whole scene exists and
        // every field below is set.
        Make("GameDataManager").AddComponent<GameDataManager>();
        Make("EventSystem").AddComponent<EventSystem>();
        var login = Make("Login").AddComponent<LoginManager>();
        login.emailInput = Make("Email").AddComponent<TMP_InputField>();
        login.passwordInput = Make("Password").AddComponent<TMP_InputField>();
        // The login Button sits on the Login object itself, so "click Login" presses it.
        login.loginButton = login.gameObject.AddComponent<Button>();
        login.statusText = Text("Status", "");
        Make("DontDestroy").AddComponent<DontDestroy>();
    }

    static void Hub()
    {
        var player = Make("Player");
        player.transform.position = new Vector3(0, 1, 0);
        player.AddComponent<Rigidbody>();
        player.AddComponent<CapsuleCollider>();
        // The camera is a child of the player, so it follows the player's transform.
        player.AddComponent<Movement>().cameraTransform = Make("Camera", player).transform;
        Make("Master_Script").AddComponent<Master_Script>();

        var shop = Make("Shop").AddComponent<Open_Close_Shop>();
        shop.Store = shop.gameObject.AddComponent<Bought_Store>();
        // The panel starts inactive, so the Close Shop and item buttons under it count as inactive
        // in the hierarchy and can't be clicked until OpenShop shows it.
        shop.ShopPanel = Make("Shop Panel", active: false);
        Button("Open Shop", shop.OpenShop);
        Button("Close Shop", shop.CloseShop, shop.ShopPanel);
        for (int i = 0; i < shop.Store.Buyables.Length; i++)
        {
            // A copy is made on each pass so that each lambda keeps its own index; capturing i
            // directly would give every button the final value of i.
            int item = i;
            // Prices rise by ten: item 0 costs 10, item 1 costs 20 and item 4 costs 50.
            shop.Store.Buyables[i] = 10 * (i + 1);
            Button("Item " + i, () => shop.Buy(item), shop.ShopPanel);
        }

        var doors = Make("Doors");
        // All three door scripts share the Doors object, and each button is wired to its own
        // script.
        Button("Level 1", doors.AddComponent<Go_To_Level_1>().OpenLevel);
        Button("Level 2", doors.AddComponent<Go_To_Level_2>().OpenLevel);
        Button("Level 3", doors.AddComponent<Go_To_Level_3>().OpenLevel);
    }

    static void Archery()
    {
        var bow = Make("Target");
        // The Audio_Manager's sounds are named after the sounds the scripts play, and their clips
        // are blank.
        Sounds(bow, "Music", "Bow", "Win", "Lose", "Arrow_Hit");
        var target = bow.AddComponent<Target>();
        var points = Make("Arrow").AddComponent<Points>();
        // The Arrow object carries the Points script and is the arrow that both scripts move, each
        // with speed 20.
        target.Arrow = points.Arrow = points.gameObject;
        target.speed = points.speed = 20;
        points.Fire = Make("Fire");
        target.target = Make("Aim");
        target.target.transform.position = new Vector3(0, 0, 20);
        target.TargetX = Make("TargetX");
        target.TargetY = Make("TargetY");
        Rings();
        points.Win = Make("Win", active: false);
        points.Lose = Make("Lose", active: false);
        // The Coins text is a child of Win, so it shows only together with the win panel.
        points.CoinAdd = Text("Coins", "", points.Win);
        target.Controls = Text("Controls", "Click to shoot");
        var menu = Make("Menu").AddComponent<Menu_Game_1>();
        // With no panel, these buttons are root objects and are visible from the start.
        MenuButtons(null, menu.PlayAgain, menu.Hub, menu.MainMenu);
    }

    static void RatCage()
    {
        var cage = Make("Cage");
        cage.transform.position = new Vector3(0, 10, 0);
        Sounds(cage, "Rat_Noise", "Music", "Fence", "Win", "Lose");
        var movement = cage.AddComponent<Movement_Cage>();
        movement.Floor = Make("Floor", active: false);
        movement.Rats = Make("Rats");
        // Three rats tagged "Rat" are made as children of Rats.
        for (int i = 1; i <= 3; i++) Make("Rat" + i, movement.Rats, tag: "Rat");
        movement.Controls = Text("Controls", "WASD: move, Space: drop");
        var floor = movement.Floor.AddComponent<Floor>();
        floor.Win = Make("Win", active: false);
        floor.Lose = Make("Lose", active: false);
        floor.CoinAdd = Text("Coins", "", floor.Win);
        var menu = Make("Menu").AddComponent<Menu>();
        // Both panels get buttons with the same names. Host.Find picks the active one, so the
        // panel on show takes the click: Win's buttons call Floor and Lose's buttons call Menu.
        MenuButtons(floor.Win, floor.PlayAgain, floor.Hub, floor.MainMenu);
        MenuButtons(floor.Lose, menu.PlayAgain, menu.Hub, menu.MainMenu);
    }

    static void Tomahawk()
    {
        var slider = Make("Slider").AddComponent<Slider>();
        slider.point3 = Make("point3");
        slider.point2 = Make("point2");
        slider.point1 = Make("point1");
        slider.point0 = Make("point0");
        slider.Empty = Make("Empty");
        var tomahawk = Make("Tomahawk").AddComponent<TomahawkHit>();
        tomahawk.Empty = slider.Empty;
        tomahawk.Win = Make("Win", active: false);
        tomahawk.Lose = Make("Lose", active: false);
        tomahawk.CoinText = Text("Coins", "", tomahawk.Win);
        // Controls here is the label's GameObject, not the text component.
        tomahawk.Controls = Text("Controls", "Click in the middle").gameObject;
        Rings();
        var menu = Make("Menu").AddComponent<Menu>();
        // This scene has no Play Again button.
        MenuButtons(null, null, menu.Hub, menu.MainMenu);
    }

    static void Wheel()
    {
        var wheel = Make("Wheel");
        Sounds(wheel, "Music", "Wheel_Spin");
        var spin = wheel.AddComponent<Spin>();
        // Both buttons start hidden and call Spinning, with 90 for Win and 270 for Lose.
        spin.WinButton = Button("Win", () => spin.Spinning(90), active: false);
        spin.LoseButton = Button("Lose", () => spin.Spinning(270), active: false);
        spin.Pointer = Make("Pointer", active: false);
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        // Parenting comes before SetActive. activeInHierarchy also depends on the parent, so an
        // active child of an inactive parent stays hidden.
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    static GameObject Button(string name, UnityAction onClick, GameObject parent = null, bool active = true)
    {
        var go = Make(name, parent, active);
        go.AddComponent<Button>().onClick.AddListener(onClick);
        return go;
    }

    static TMP_Text Text(string name, string text, GameObject parent = null)
    {
        var label = Make(name, parent).AddComponent<TMP_Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Each Sound gets a blank clip named after itself, with volume and pitch set to 1 and loop
    /// left false.
    /// </summary>
    static void Sounds(GameObject go, params string[] names) => go.AddComponent<Audio_Manager>().sounds =
        names.Select(n => new Sound { name = n, clip = new AudioClip { name = n }, volume = 1, pitch = 1 }).ToArray();

    static void Rings()
    {
        // Four ring objects, Hit1 to Hit4, are made, each tagged with its own name.
        for (int i = 1; i <= 4; i++) Make("Hit" + i, tag: "Hit" + i);
    }

    static void MenuButtons(GameObject panel, UnityAction playAgain, UnityAction hub, UnityAction mainMenu)
    {
        // A null playAgain leaves the Play Again button out.
        if (playAgain != null) Button("Play Again", playAgain, panel);
        Button("Hub", hub, panel);
        Button("Main Menu", mainMenu, panel);
    }
}
