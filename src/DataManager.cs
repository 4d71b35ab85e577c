/*
 * Loads every static game table and the account list once, in its constructor, and exposes them
 * through the static _Instance. Each table comes from a JSON TextAsset under Resources/Data whose
 * name is the string passed to Load, deserialized with Newtonsoft into a list of that row type. A
 * missing asset yields an empty list instead of null, so a loop over that table simply runs zero
 * times. Accounts come from Accout.txt through Tools.LoadFile. The constructor never assigns
 * Curret or sun, so both stay null until other code sets them.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// 数据表与账号
/// </summary>
public class DataManager
{
    public static DataManager _Instance;

    public AcctonModel Curret;//当前账号
    /// <summary>
    /// Every account read from Accout.txt, one AcctonModel each, and each account holds its own
    /// save slots.
    /// </summary>
    public List<AcctonModel> acc;
    /// <summary>
    /// LiMove reads this object's forward vector to decide whether it is night, so it must be set
    /// before any LiMove with isOperation runs.
    /// </summary>
    public GameObject sun;

    /// <summary>
    /// Each list below is one table of rows. Callers such as EnemyMoveAi, GatherPanelItem and
    /// HeadPanelItem scan them in order and match on an Id field.
    /// </summary>
    public List<Language> language;
    public List<Ability> ability;
    public List<AbiType> abitype;
    public List<Action> action;
    public List<Attribute> attribute;
    public List<Back> back;
    public List<Book> book;
    public List<button> btn;
    public List<Car> car;
    public List<Convey> convey;
    public List<Drop> drop;
    public List<DropNpc> dropnpc;
    public List<Face> face;
    public List<Family> family;
    public List<Famwork> famwork;
    public List<Farm> farm;
    public List<Feed> feed;
    public List<Fish> fish;
    public List<Friend> friend;
    public List<FriendAsk> friendask;
    public List<FriendReply> friendreply;
    public List<Friendship> friendship;
    public List<Guide> guide;
    public List<Icon> icon;
    public List<Improve> improve;
    public List<Inn> inn;
    public List<InnGuest> innguest;
    public List<InnMenu> innmenu;
    public List<InnOrder> innorder;
    public List<InnWay> innway;
    public List<Item> item;
    public List<ItemKind> itemkind;
    public List<ItemType> itemtype;
    public List<Level> level;
    public List<MakeGroup> makegroup;
    public List<Map> map;
    public List<MapPron> mappron;
    public List<MapProp> mapprop;
    public List<MapRandom> maprandom;
    public List<MapReb> mapreb;
    public List<Matrix> matrix;
    public List<ModelData> Model;
    public List<NiuDan> niudan;
    public List<Config> Object;
    public List<Pedlar> pedlar;
    public List<Pet> pet;
    public List<PrayGods> praygods;
    public List<Product> product;
    public List<Prop> prop;
    public List<ReBuild> rebuild;
    public List<Relation> relation;
    public List<Scenery> scenery;
    public List<Server> server;
    public List<Structure> structure;
    public List<Study> study;
    public List<Suit> suit;
    public List<Talent> talent;
    public List<Task> task;
    public List<Toil> toil;
    public List<Tool> tool;
    public List<Tree> tree;
    public List<Weapon> weapon;
    public List<WMap> wmap;
    public List<WorldNpc> worldnpc;

    public DataManager()
    {
        // _Instance is set before any table loads, so during construction it points at a
        // half-filled object; creating a second DataManager replaces it.
        _Instance = this;
        // Each Load call is independent and reads only its own asset, so the order of these lines
        // does not matter.
        language = Load<Language>("language");
        ability = Load<Ability>("ability");
        abitype = Load<AbiType>("abitype");
        action = Load<Action>("action");
        attribute = Load<Attribute>("attribute");
        back = Load<Back>("back");
        book = Load<Book>("book");
        // Only the string decides which asset is read: btn holds rows of type button, and Object
        // holds rows of type Config.
        btn = Load<button>("btn");
        car = Load<Car>("car");
        convey = Load<Convey>("convey");
        drop = Load<Drop>("drop");
        dropnpc = Load<DropNpc>("dropnpc");
        face = Load<Face>("face");
        family = Load<Family>("family");
        famwork = Load<Famwork>("famwork");
        farm = Load<Farm>("farm");
        feed = Load<Feed>("feed");
        fish = Load<Fish>("fish");
        friend = Load<Friend>("friend");
        friendask = Load<FriendAsk>("friendask");
        friendreply = Load<FriendReply>("friendreply");
        friendship = Load<Friendship>("friendship");
        guide = Load<Guide>("guide");
        icon = Load<Icon>("icon");
        improve = Load<Improve>("improve");
        inn = Load<Inn>("inn");
        innguest = Load<InnGuest>("innguest");
        innmenu = Load<InnMenu>("innmenu");
        innorder = Load<InnOrder>("innorder");
        innway = Load<InnWay>("innway");
        item = Load<Item>("item");
        itemkind = Load<ItemKind>("itemkind");
        itemtype = Load<ItemType>("itemtype");
        level = Load<Level>("level");
        makegroup = Load<MakeGroup>("makegroup");
        map = Load<Map>("map");
        mappron = Load<MapPron>("mappron");
        mapprop = Load<MapProp>("mapprop");
        maprandom = Load<MapRandom>("maprandom");
        mapreb = Load<MapReb>("mapreb");
        matrix = Load<Matrix>("matrix");
        Model = Load<ModelData>("Model");
        niudan = Load<NiuDan>("niudan");
        Object = Load<Config>("Object");
        pedlar = Load<Pedlar>("pedlar");
        pet = Load<Pet>("pet");
        praygods = Load<PrayGods>("praygods");
        product = Load<Product>("product");
        prop = Load<Prop>("prop");
        rebuild = Load<ReBuild>("rebuild");
        relation = Load<Relation>("relation");
        scenery = Load<Scenery>("scenery");
        server = Load<Server>("server");
        structure = Load<Structure>("structure");
        study = Load<Study>("study");
        suit = Load<Suit>("suit");
        talent = Load<Talent>("talent");
        task = Load<Task>("task");
        toil = Load<Toil>("toil");
        tool = Load<Tool>("tool");
        tree = Load<Tree>("tree");
        weapon = Load<Weapon>("weapon");
        wmap = Load<WMap>("wmap");
        worldnpc = Load<WorldNpc>("worldnpc");

        string accout = Tools.LoadFile("Accout.txt");
        // A null result from Tools.LoadFile becomes an empty list, so acc is not null when the
        // file is absent.
        acc = accout == null ? new List<AcctonModel>() : JsonConvert.DeserializeObject<List<AcctonModel>>(accout);
    }

    // 读取 Resources/Data/<name>.json, 没有则为空表
    private static List<T> Load<T>(string name)
    {
        // Resources.Load takes a path relative to a Resources folder, without the file extension.
        // Newtonsoft maps each JSON object onto the public fields of T by name.
        TextAsset asset = Resources.Load<TextAsset>("Data/" + name);
        return asset == null ? new List<T>() : JsonConvert.DeserializeObject<List<T>>(asset.text);
    }
}
