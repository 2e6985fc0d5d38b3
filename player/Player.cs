// The example that plays the engine's part: builds the scenes the scripts expect, runs a frame after
// each command read from standard input and delivers taps, keys, tilt, drags and collisions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Player
{
	public static void Main(string[] args)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		if (args.Length > 0)
		{
			PlayerPrefs.Open(args[0]);
		}
		Engine.build = Build;
		Engine.Load("main");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] w = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0)
			{
				continue;
			}
			int frames = w[0] == "wait" ? (int)Math.Round(float.Parse(w[1]) / Time.deltaTime) : 1;
			Engine.Frame(() => Run(w));
			for (int i = 1; i < frames; i++)
			{
				Engine.Frame(null);
			}
			PlayerPrefs.Save();
		}
	}

	static void Run(string[] w)
	{
		GameObject g = w.Length > 1 ? GameObject.Find(w[1]) : null;
		if (w[0] == "show")
		{
			Show(string.Join(" ", w.Skip(1)));
		}
		else if (w[0] == "prefs")
		{
			Console.Write(PlayerPrefs.Dump());
		}
		else if (w[0] == "key")
		{
			Input.released = Enum.Parse<KeyCode>(w[1]);
		}
		else if (w[0] == "tilt")
		{
			Input.acceleration = new Vector3(float.Parse(w[1]), float.Parse(w[2]), float.Parse(w[3]));
		}
		else if (w[0] == "drag")
		{
			Input.mouse = true;
			Input.mouseX = float.Parse(w[1]);
		}
		else if (w[0] == "wait")
		{
		}
		else if (g == null)
		{
			Console.WriteLine("no active object " + (w.Length > 1 ? w[1] : "") + " for " + w[0]);
		}
		else if (w[0] == "click")
		{
			g.SendMessage("OnClick");
		}
		else if (w[0] == "pick")
		{
			g.GetComponent<UIPopupList>().value = string.Join(" ", w.Skip(2));
		}
		else if (w[0] == "call")
		{
			g.SendMessage(w[2], w.Length > 3 ? Arg(w[3]) : null);
		}
		else if (w[0] == "hit")
		{
			g.SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find(w[2]) });
		}
		else
		{
			Console.WriteLine("unknown command " + w[0]);
		}
	}

	/// <summary>A whole number, true/false, r,g,b[,a], an object's name, or text.</summary>
	static object Arg(string s)
	{
		string[] c = s.Split(',');
		if (c.Length >= 3)
		{
			return new Color32(byte.Parse(c[0]), byte.Parse(c[1]), byte.Parse(c[2]), c.Length > 3 ? byte.Parse(c[3]) : (byte)255);
		}
		if (int.TryParse(s, out int i))
		{
			return i;
		}
		if (bool.TryParse(s, out bool b))
		{
			return b;
		}
		return (object)GameObject.Find(s) ?? s;
	}

	/// <summary>Any object NAME (or PARENT/CHILD), active or not, with its components' public values.</summary>
	static void Show(string path)
	{
		string[] names = path.Split('/');
		GameObject g = Engine.scene.FirstOrDefault(o => o.name == names[0]);
		foreach (string name in names.Skip(1))
		{
			g = Enumerable.Range(0, g?.transform.childCount ?? 0).Select(i => g.transform.GetChild(i).gameObject).FirstOrDefault(o => o.name == name);
		}
		if (g == null)
		{
			Console.WriteLine(path + " not found");
			return;
		}
		Console.WriteLine(g.name + " active=" + g.activeInHierarchy + " pos=" + g.transform.localPosition + " angles=" + g.transform.localEulerAngles);
		foreach (Component c in g.GetComponents<Component>().Where(c => !(c is Transform)))
		{
			IEnumerable<(string, object)> values = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => (f.Name, f.GetValue(c)))
				.Concat(c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object)).Select(p => (p.Name, p.GetValue(c))));
			Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", values.Select(v => v.Item1 + "=" + (v.Item2 is System.Collections.IEnumerable e && !(v.Item2 is string) ? string.Join("|", e.Cast<object>()) : v.Item2))));
		}
	}

	static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		GameObject g = new GameObject(name);
		g.tag = tag;
		g.transform.parent = parent?.transform;
		g.SetActive(active);
		return g;
	}

	/// <summary>An inactive panel that fades in with its TweenAlpha.</summary>
	static GameObject Panel(string name, GameObject parent = null)
	{
		GameObject g = Obj(name, parent, false);
		g.AddComponent(new UIWidget());
		g.AddComponent(new TweenAlpha { enabled = false });
		return g;
	}

	static UIPopupList Popup(string name, GameObject parent, params string[] items)
	{
		return Obj(name, parent).AddComponent(new UIPopupList { items = items.ToList() });
	}

	static void Loader()
	{
		GameObject back = Obj("loaderBack", Obj("LOADER"), false);
		back.transform.parent.gameObject.AddComponent(new loadingCode { loaderBack = back, ldr = Obj("progressBar", back).AddComponent(new UIProgressBar()) });
	}

	static void Build(string name)
	{
		Console.WriteLine("-- scene " + name);
		if (name == "main")
		{
			BuildMain();
		}
		else if (System.Text.RegularExpressions.Regex.IsMatch(name, "^T[1-7]_L(0[1-9]|[1-6][0-9]|70)$"))
		{
			BuildLevel();
		}
		else
		{
			Debug.LogError("Scene '" + name + "' couldn't be loaded");
		}
	}

	static void BuildMain()
	{
		mainmenu menu = Obj("mainmenu").AddComponent(new mainmenu());
		menu.settingPanel = Panel("settingPanel");
		menu.infoPanel = Panel("infoPanel");
		menu.levelSelectPanel = Panel("levelSelect");
		menu.ratePopup = Obj("ratePopup", null, false);
		for (int i = 1; i <= 70; i++)
		{
			GameObject button = Obj(i.ToString(), menu.levelSelectPanel);
			Obj("Sprite", button).AddComponent(new UISprite { color = new Color32(255, 128, 0, 255) });
			button.AddComponent(new levelButton { levelLB = button.AddComponent(new UILabel()) });
		}
		UILabel[] labels = new UILabel[8];
		thmButton[] themes = new thmButton[8];
		for (int t = 1; t <= 7; t++)
		{
			labels[t] = Obj("tm0" + t).AddComponent(new UILabel());
			GameObject theme = Obj("thm_0" + t);
			theme.AddComponent(new UISprite());
			themes[t] = theme.AddComponent(new thmButton { thmNo = t });
		}
		(menu.tm01_info, menu.tm02_info, menu.tm03_info, menu.tm04_info, menu.tm05_info, menu.tm06_info, menu.tm07_info) = (labels[1], labels[2], labels[3], labels[4], labels[5], labels[6], labels[7]);
		(menu.thm_02, menu.thm_03, menu.thm_04, menu.thm_05, menu.thm_06, menu.thm_07) = (themes[2], themes[3], themes[4], themes[5], themes[6], themes[7]);
		mainsetting setting = menu.settingPanel.AddComponent(new mainsetting
		{
			small = Obj("small", menu.settingPanel).AddComponent(new UISprite()),
			medium = Obj("medium", menu.settingPanel).AddComponent(new UISprite()),
			big = Obj("big", menu.settingPanel).AddComponent(new UISprite()),
			qualityPopup = Popup("quality", menu.settingPanel, "Low", "Medium", "High"),
			rtsPopup = Popup("rts", menu.settingPanel, "Off", "On"),
			controlStyle = Popup("controlStyle", menu.settingPanel, "Left", "Right"),
			controlSelect = Popup("controlSelect", menu.settingPanel, "Wheel", "Buttons", "Tilt")
		});
		setting.qualityPopup.onChange.Add(setting.SelectQuality);
		setting.rtsPopup.onChange.Add(setting.SelectRTS);
		setting.controlStyle.onChange.Add(setting.SelectControlStyle);
		setting.controlSelect.onChange.Add(setting.SelectControlSelect);
		Loader();
		GameObject bannerPanel = Obj("bannerPanel", null, false);
		Obj("banner").AddComponent(new inBanner { bannerPanel = bannerPanel, bannerTexture = Obj("bannerTexture", bannerPanel).AddComponent(new UITexture()) });
		Obj("Main Camera").AddComponent(new gyroCamera());
	}

	static void BuildLevel()
	{
		GameObject manager = Obj("LevelManager");
		Material carBody = new Material { name = "carBody" };
		GameObject sound = Obj("DontDestroySound");
		Engine.scene.Remove(sound);
		sound.AddComponent(new dntDestroyed());
		sound.AddComponent(new AudioSource());
		GameObject play = Obj("playscreen");
		Obj("pauseButton", play).AddComponent(new UISprite()).gameObject.AddComponent(new pauseButton());
		Obj("levelLabel", play).AddComponent(new UILabel()).gameObject.AddComponent(new levelLB());
		levelControl control = manager.AddComponent(new levelControl
		{
			GUI_onsuccess = Panel("success"),
			GUI_oncrash = Panel("crash"),
			GUI_playscreen = play,
			GUI_onpause = Panel("pause"),
			GUI_setting = Panel("setting"),
			DontDestroySound = sound,
			blinkMaterial = new Material { name = "blink" }
		});
		foreach (GameObject panel in new[] { control.GUI_onsuccess, control.GUI_oncrash, control.GUI_onpause, control.GUI_setting })
		{
			panel.AddComponent(new guiAnm_panel());
		}
		foreach ((string button, GameObject panel, string function) in new[] { ("next", control.GUI_onsuccess, "ClickNext"), ("restart", control.GUI_oncrash, "ClickRestart"), ("skip", control.GUI_oncrash, "ClickSkipLevel"), ("main", control.GUI_onpause, "ClickMain") })
		{
			GameObject g = Obj(button, panel);
			g.AddComponent(new UISprite());
			g.AddComponent(new inplayButtons { targetName = "LevelManager", function = function });
		}
		GameObject s = control.GUI_setting;
		playsetting setting = s.AddComponent(new playsetting
		{
			carBody = carBody,
			small = Obj("smallLabel", s).AddComponent(new UILabel()),
			medium = Obj("mediumLabel", s).AddComponent(new UILabel()),
			big = Obj("bigLabel", s).AddComponent(new UILabel()),
			smallSprite = Obj("small", s).AddComponent(new UISprite()),
			mediumSprite = Obj("medium", s).AddComponent(new UISprite()),
			bigSprite = Obj("big", s).AddComponent(new UISprite()),
			controlStyle = Popup("controlStyle", s, "Left", "Right"),
			controlSelect = Popup("controlSelect", s, "Wheel", "Buttons", "Tilt"),
			sfx = Popup("sfx", s, "On", "Off"),
			music = Popup("music", s, "On", "Off")
		});
		setting.controlStyle.onChange.Add(setting.SelectControlStyle);
		setting.controlSelect.onChange.Add(setting.SelectControlSelect);
		setting.sfx.onChange.Add(setting.SelectSFX);
		setting.music.onChange.Add(setting.SelectMUSIC);
		Obj("Main Camera", Obj("center")).transform.parent.gameObject.AddComponent(new garageOrbit());
		Obj("addStatics").AddComponent(new serverstatics());
		Loader();
		GameObject car = Obj("car", null, true, "car");
		car.AddComponent(new Renderer { material = carBody });
		car.AddComponent(new materialColorMemory { material = carBody });
		Obj("finish").AddComponent(new myCollTrigger { target = manager, function = "_OnFinish", collTag = "car" });
		for (int i = 0; i < 4; i++)
		{
			GameObject obstacle = Obj("obstacle" + (i + 1));
			obstacle.AddComponent(new Renderer { material = new Material { name = "obstacle" } });
			mechanic_anm anm = obstacle.AddComponent(new mechanic_anm { anmType = (mechanic_anm.anm_type)i, startPos_y = 0f, stopPos_y = 4f - i, openTime = 3f, closeTime = 3f });
			if (i % 2 == 0)
			{
				anm.tp = obstacle.AddComponent(new TweenPosition());
			}
			else
			{
				anm.tr = obstacle.AddComponent(new TweenRotation());
			}
		}
	}
}
