// Builds the level in code, the way the scene holds it in the engine: the objects with their names,
// tags, components and children in the order the scripts index them, the inspector fields set, and
// the prefabs kept out of the scene until Instantiate copies them. The tests build the same level.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Level
{
    // The slider that the scene wires to each sound setting.
    public static Dictionary<string, Slider> Sliders = new Dictionary<string, Slider>();

    public static void Build()
    {
        System.Action<string> output = Host.Output;
        Host.Output = null;
        Host.Ground(Solid(Make("ground", "Untagged", 0, 0)));
        Host.Ground(Solid(Make("underground", "Untagged", 0, -7)));

        GameObject fireball = Prefab(Body(Make("fireball", "bullet", 0, 0), 0));
        fireball.AddComponent<CircleCollider2D>();
        fireball.AddComponent<fire>().timedie = 2;
        GameObject turtle = Prefab(Walker<MoveEmnemy1>("ThaytheOcSen", "ocsenphahuy", 0));
        turtle.AddComponent<PlusOcsen>();

        GameObject player = Solid(Body(Make("player", "player", 10, 1), 3));
        player.AddComponent<CircleCollider2D>();
        GameObject player1 = Sprite(Make("Player1", "player", 0, 0, player));
        GameObject playerhoa = Hidden(Sprite(Make("PlayerHoa", "player", 0, 0, player)));
        Make("boxplayer", "boxplayer", 0, 0.5f, player).AddComponent<BoxCollider2D>().isTrigger = true;
        Shoot shoot = player.AddComponent<Shoot>();
        shoot.projectile = fireball;
        shoot.velocity = new Vector2(8, 0);
        shoot.cooldown = 0.5f;
        shoot.Point = Make("Point", "Untagged", 0.5f, 0.2f, player).transform;

        GameObject camera = Make("camera", "Untagged", 11, 2.7f);
        Make("sky", "Untagged", 0, 0, camera);

        Quanlyamthanh sound = Make("sound", "Untagged", 0, 0).AddComponent<Quanlyamthanh>();
        Make("mfx", "Untagged", 0, 0, Make("music", "Untagged", 0, 0, sound.gameObject)).AddComponent<AudioSource>();
        GameObject effects = Make("effects", "Untagged", 0, 0, sound.gameObject);
        foreach (FieldInfo f in typeof(Quanlyamthanh).GetFields())
        {
            if (f.FieldType == typeof(AudioSource) && f.Name != "mfxbackgroud")
            {
                f.SetValue(sound, Make(f.Name, "Untagged", 0, 0, effects).AddComponent<AudioSource>());
            }
        }

        ManagerInt manager = Make("manager", "Untagged", 0, 0).AddComponent<ManagerInt>();
        manager.time = 300;
        manager.Goldtext = Text("gold");
        manager.Scoretext = Text("score");
        manager.Timetext = Text("time");
        MenuGamanager menu = Make("menu", "Untagged", 0, 0).AddComponent<MenuGamanager>();
        menu.PanelGameOver = Hidden(Make("gameover", "Untagged", 0, 0));
        menu.PanelWin = Hidden(Make("winpanel", "Untagged", 0, 0));
        GameObject panelmenu = Make("panelmenu", "Untagged", 0, 0);
        panelmenu.AddComponent<PanelMenu>().Down = Hidden(Make("Down", "Untagged", 0, 0, panelmenu));
        ScoreShow scoreshow = Make("scoreshow", "Untagged", 0, 0).AddComponent<ScoreShow>();
        scoreshow.Player = player.transform;
        for (int i = 0; i < 4; i++)
        {
            Hidden(Make("popup" + i, "Untagged", 0, 0, scoreshow.gameObject));
        }
        Make("soman", "Untagged", 0, 0).AddComponent<Soman>();
        Groud groud = Make("groud", "Untagged", 0, 0).AddComponent<Groud>();
        groud.Cay = Make("trees", "Untagged", 10, 2).transform;
        groud.May = Make("clouds", "Untagged", 10, 6).transform;
        Sliders["SetdataSoundmfx"] = Make("musicslider", "Untagged", 0, 0).AddComponent<Slider>();
        Sliders["SetdataSoundsfx"] = Make("effectslider", "Untagged", 0, 0).AddComponent<Slider>();
        Make("ratepanel", "Untagged", 0, 0).AddComponent<RatePannelScript>();

        ControlPlayer control = player.AddComponent<ControlPlayer>();
        control.speed = 4;
        control.jump = 8;
        control.Somang = Text("Somang");
        control.camera = camera;
        control.Player1 = player1;
        control.PlayerHoa = playerhoa;
        control.Panel1 = Make("Panel1", "Untagged", 0, 0);
        control.Panel2 = Make("Panel2", "Untagged", 0, 0);
        control.Sao = Prefab(Item("Sao", "sao"));
        control.HoaDan = Prefab(Item("HoaDan", "hoa"));
        control.Namdo = Prefab(Item("Namdo", "annamdo"));
        control.coin = Prefab(Make("coin", "Untagged", 0, 0));
        control.particalgach = Prefab(Make("particalgach", "Untagged", 0, 0));
        control.particalxanh = Prefab(Make("particalxanh", "Untagged", 0, 0));
        control.ThaytheOcSen = turtle;

        string[,] blocks = { { "coinblock", "coin" }, { "manycoins", "Gachnhieucoin" }, { "starblock", "ansao" }, { "flowerblock", "sinhhoa" }, { "mushroomblock", "namdo" }, { "brick", "gachup" }, { "bluebrick", "gachxanh" } };
        for (int i = 0; i < blocks.GetLength(0); i++)
        {
            GameObject block = Solid(Make(blocks[i, 0], blocks[i, 1], 14 + 2 * i, 4.5f));
            Make(blocks[i, 0] + "-item", "Untagged", 0, 0, block);
        }
        Zone("floatcoin", "eamcoin", 28, 3);

        Walker<MoveEmnemy1>("walker", "os", 32).AddComponent<PlusEmnemy1>();
        Walker<Emnemy2boxcheck>("walker2", "e2", 34).AddComponent<PlusEmnemy1>();
        Walker<MoveEmnemy1>("turtle", "ocsenphahuy", 36).AddComponent<PlusOcsen>();
        GameObject flyer = Solid(Body(Make("flyer", "senbay", 38, 3), 0));
        flyer.AddComponent<SenBay>().ThaytheOcSen = turtle;

        Zone("pipe", "enter", 42, 2);
        control.Ongra = Solid(Make("Ongra", "ongnuoc", 44, 1));
        control.Diemdenham = Make("Diemdenham", "Untagged", 24, -5).transform;
        Zone("exitpipe", "thoat", 30, -6);
        control.Diemdira = Make("Diemdira", "Untagged", 46, 2.5f).transform;
        control.Cameradirakhoiham = Make("Cameradirakhoiham", "Untagged", 46, 2.7f).transform;
        Zone("tatdown", "tatdown", 48, 1);
        Zone("daqua", "daqua", 50, 1);
        Zone("pit", "destroy", 54, -1);

        GameObject plantzone = Zone("plantzone", "Untagged", 58, 2);
        plantzone.AddComponent<Thucvat>();
        EmnemyThucvat plant = Sprite(Make("plant", "Untagged", 0, -1, plantzone)).AddComponent<EmnemyThucvat>();
        plant.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        plant.speed = 1;
        plant.min = Make("plantmin", "Untagged", 58, 1).transform;
        plant.max = Make("plantmax", "Untagged", 58, 2.5f).transform;

        Thangcuon platform = Solid(Make("platform", "thangcuon", 62, 1.5f)).AddComponent<Thangcuon>();
        platform.speed = 1;
        platform.thangduoi = Make("platformbottom", "Untagged", 62, 1.5f).transform;
        Zone("platformtop", "thangtren", 62, 6);
        Solid(Make("wall", "tuong", 66, 1.5f)).AddComponent<Tuong>();

        Zone("winpipe", "enterwin", 70, 2);
        control.Diemxuongwin = Make("Diemxuongwin", "Untagged", 100, 2).transform;
        control.Diemwin = Make("Diemwin", "Untagged", 100, 2.7f).transform;
        GameObject laco = Zone("laco", "laco", 104, 3);
        Make("flag", "Untagged", 0, 0, laco).AddComponent<Animator>().gameObject.AddComponent<Laco>();
        Zone("winzone", "win", 108, 1);
        Host.Output = output;
    }

    static GameObject Make(string name, string tag, float x, float y, GameObject parent = null)
    {
        GameObject o = new GameObject(name);
        o.tag = tag;
        if (parent != null)
        {
            o.transform.parent = parent.transform;
            x += parent.transform.position.x;
            y += parent.transform.position.y;
        }
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    static GameObject Prefab(GameObject o)
    {
        Host.KeepOut(o);
        return o;
    }

    static GameObject Hidden(GameObject o)
    {
        o.SetActive(false);
        return o;
    }

    static GameObject Solid(GameObject o)
    {
        o.AddComponent<BoxCollider2D>();
        return o;
    }

    static GameObject Zone(string name, string tag, float x, float y)
    {
        GameObject o = Make(name, tag, x, y);
        o.AddComponent<BoxCollider2D>().isTrigger = true;
        return o;
    }

    static GameObject Body(GameObject o, float gravityScale)
    {
        o.AddComponent<Rigidbody2D>().gravityScale = gravityScale;
        return o;
    }

    static GameObject Sprite(GameObject o)
    {
        o.AddComponent<Animator>();
        o.AddComponent<SpriteRenderer>();
        return o;
    }

    static GameObject Item(string name, string tag)
    {
        return Solid(Body(Make(name, tag, 0, 0), 1));
    }

    // The walker goes before the script that reacts to the player, so a kick's speed stands.
    static GameObject Walker<T>(string name, string tag, float x) where T : Emnemy2boxcheck, new()
    {
        GameObject o = Sprite(Body(Make(name, tag, x, 1), 3));
        o.AddComponent<CircleCollider2D>();
        o.AddComponent<T>().speed = -1.5f;
        return o;
    }

    static Text Text(string name)
    {
        return Make(name, "Untagged", 0, 0).AddComponent<Text>();
    }
}
