/*
 * Turns raw object names into Chinese display names; the raw names may carry a "(Clone)" marker,
 * glued CamelCase words, separators, or type words such as "Valuable" and "Item". Translate is the
 * entry point. It normalizes the name in growing steps and tries ExactNameMap at each step, then
 * tries a location-word split and BodyMap, and returns the cleaned English words when nothing
 * matches. The helpers are plain string transforms built on the shared compiled regexes.
 * CleanDisplayName reruns CleanName on the raw name, and the order of attempts in Translate
 * decides which entry wins when several could match. GetVehicleDisplayName stands apart and picks
 * a fixed vehicle label by language.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using CalviBex.I18N;

internal static class ItemNameLocalizer
{
    /// <summary>
    /// Matches any run of whitespace. Callers use it to collapse runs to one space, and
    /// TryGetBodyTranslation also uses it to delete spaces entirely.
    /// </summary>
    private static readonly Regex WhitespaceRegex = new Regex("\\s+", RegexOptions.Compiled);
    /// <summary>
    /// Anchored over the whole string and case-insensitive: one of four location words, then
    /// whitespace, then a remainder captured as the body. For example, "Museum Vase Small" gives
    /// groups "Museum" and "Vase Small".
    /// </summary>
    private static readonly Regex PrefixValueRegex = new Regex("^(Arctic|Manor|Museum|Wizard)\\s+(.+)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
    /// <summary>
    /// Applied after SplitWords, so glued forms already have spaces. "valuable\s*object" is tried
    /// before plain "valuable", so "Valuable Object Vase" loses both words instead of becoming
    /// "Object Vase". A following whitespace is required, so a name that is only "Item" is left
    /// alone.
    /// </summary>
    private static readonly Regex LeadingTypePrefixRegex = new Regex("^(enemy\\s+valuable|valuable\\s*object|valuable|item)\\s+", RegexOptions.IgnoreCase | RegexOptions.Compiled);
    /// <summary>
    /// Mirror of the leading rule at the end of the name: "Vase Valuable" becomes "Vase". It needs
    /// whitespace before the type word, so a lone type word survives.
    /// </summary>
    private static readonly Regex TrailingTypeSuffixRegex = new Regex("\\s+(valuable\\s*object|valuable|item)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
    /// <summary>
    /// Runs of underscores and hyphens, replaced by a single space, so "Vase_Big" and "Vase--Big"
    /// both read "Vase Big".
    /// </summary>
    private static readonly Regex SeparatorRegex = new Regex("[_\\-]+", RegexOptions.Compiled);
    /// <summary>
    /// Strips a glued leading "Valuable" before any word splitting, e.g. "ValuableVaseBig" becomes
    /// "VaseBig". The lookahead needs at least one following character, so a bare "Valuable" is
    /// kept. With IgnoreCase, the class also admits lowercase letters.
    /// </summary>
    private static readonly Regex LeadingValuablePrefixRegex = new Regex("^Valuable(?=[A-Z0-9_\\-\\s])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
    /// <summary>
    /// Inserts a space only at a lowercase-to-uppercase step: "WalkieTalkie" becomes "Walkie
    /// Talkie". Runs of capitals stay together, so "HDDBox" is unchanged.
    /// </summary>
    private static readonly Regex LowerUpperBoundaryRegex = new Regex("([a-z])([A-Z])", RegexOptions.Compiled);
    /// <summary>
    /// Letter followed by digit: "AK47" becomes "AK 47".
    /// </summary>
    private static readonly Regex LetterDigitBoundaryRegex = new Regex("([A-Za-z])(\\d)", RegexOptions.Compiled);
    /// <summary>
    /// Digit followed by letter: "3D Printer" becomes "3 D Printer", which is why BodyMap also
    /// carries that spaced key.
    /// </summary>
    private static readonly Regex DigitLetterBoundaryRegex = new Regex("(\\d)([A-Za-z])", RegexOptions.Compiled);

    /// <summary>
    /// Whole-name translations, tried by Translate at several normalization steps. Keys compare
    /// ordinally ignoring case, so "guts shotgun" hits "Guts shotgun". Because the initializer adds
    /// each pair, two keys equal under that comparer throw when the class is first used. CleanName
    /// keeps parentheses other than "(Clone)", so keys such as "Large Health Pack (100)" match
    /// names that carry them.
    /// </summary>
    private static readonly Dictionary<string, string> ExactNameMap = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase)
    {
        // --- C.A.R.T. Variations ---
        { "C.A.R.T. Cannon", "C.A.R.T. 加农炮" },
        { "C.A.R.T. Laser", "C.A.R.T. 激光炮" },
        { "C.A.R.T.", "C.A.R.T.运输车" },
        { "POCKET C.A.R.T.", "C.A.R.T.小车" },

        // --- Drones ---
        { "Recharge Drone", "充能无人机" },
        { "Feather Drone", "羽毛无人机" },
        { "Indestructible Drone", "无敌无人机" },
        { "Roll Drone", "滚动无人机" },
        { "Zero Gravity Drone", "零重力无人机" },

        // --- Tools & Weapons ---
        { "Duck Bucket", "鸭子桶" },
        { "Extraction Tracker", "提取追踪器" },
        { "Duct Taped Grenades", "胶带捆绑手榴弹" },
        { "Grenade", "手榴弹" },
        { "Human Grenade", "人类手榴弹" },
        { "Shockwave Grenade", "冲击波手榴弹" },
        { "Stun Grenade", "眩晕手榴弹" },
        { "AK-47", "AK-47" },
        { "Gun", "枪" },
        { "Photon Blaster", "光子冲击炮" },
        { "Pulse Pistol", "脉冲手枪" },
        { "Shotgun", "霰弹枪" },
        { "Boltzap", "电击枪" },
        { "Tranq Gun", "麻醉枪" },
        { "Large Health Pack (100)", "大医疗包 (100)" },
        { "Medium Health Pack (50)", "中医疗包 (50)" },
        { "Small Health Pack (25)", "小医疗包 (25)" },
        { "Leaf Blower", "吹风机" },
        { "Baseball Bat", "棒球棍" },
        { "Frying Pan", "铁锅" },
        { "Inflatable Hammer", "充气锤" },
        { "Sledge Hammer", "大锤" },
        { "Prodzap", "电击棒" },
        { "Sword", "剑" },
        { "Explosive Mine", "爆炸地雷" },
        { "Shockwave Mine", "冲击波地雷" },
        { "Trapzap", "陷阱" },
        { "Zero Gravity Orb", "零重力球" },
        { "Phase Bridge", "相位桥" },
        { "Energy Crystal", "能量水晶" },
        { "Defibro", "除颤仪" },
        { "Rubber Duck", "橡胶鸭" },
        { "Roll Staff", "滚动法杖" },
        { "Void Staff", "虚空法杖" },
        { "Zero Gravity Staff", "零重力法杖" },

        // --- Upgrades ---
        { "Death Head Battery Upgrade", "死亡头部电池升级" },
        { "Map Player Count Upgrade", "地图玩家剩余数量升级" },
        { "Crouch Rest Upgrade", "下蹲回体升级" },
        { "Stamina Upgrade", "体力升级" },
        { "Extra Jump Upgrade", "额外跳跃升级" },
        { "Range Upgrade", "抓取范围升级" },
        { "Strength Upgrade", "力量升级" },
        { "Health Upgrade", "生命升级" },
        { "Sprint Speed Upgrade", "冲刺速度升级" },
        { "Tumble Climb Upgrade", "翻滚抓墙升级" },
        { "Tumble Launch Upgrade", "翻滚速度升级" },
        { "Tumble Wings Upgrade", "翻滚滑翔升级" },

        // --- Misc Items ---
        { "Valuable Tracker", "贵重物品追踪器" },
        { "Hauler", "载货车" },
        { "Scout", "斥候" },
        { "Semibot Walkies", "半机械对讲机套件" },

        // --- Carts/Furniture ---
        { "Cart", "推车" },
        { "Small Cart", "小推车" },
        { "Decor Box", "装饰箱" },

        // --- Valuables & Generic Names ---
        { "Enemy Valuable Small", "滚动珠（小）" },
        { "Enemy Valuable Medium", "滚动珠（中）" },
        { "Enemy Valuable Large", "滚动珠（大）" },
        { "Medium", "滚动珠（中）" },
        { "Small", "滚动珠（小）" },
        { "Big", "滚动珠（大）" },
        { "Large", "滚动珠（大）" },

        // --- Vehicles ---
        // 载货车 (CargoVehicle)
        { "C.A.R.T. Cargo Vehicle", "C.A.R.T.载货车" },
        { "Cargo Vehicle", "载货车" },
        { "CargoVehicle", "载货车" },
        { "ItemVehicle", "载货车" },
        { "Item Vehicle", "载货车" },
        { "Vehicle", "载货车" },

        // 赛车 (RacingVehicle)
        { "Racing Vehicle", "赛车" },
        { "RacingVehicle", "赛车" },
        { "Kart", "赛车" },

        // --- Extra Health/Items ---
        { "Large Health Pack", "大医疗包" },
        { "Medium Health Pack", "中医疗包" },
        { "Small Health Pack", "小医疗包" },
        { "Stun Mine", "眩晕地雷" },
        { "Map Player Count Upgrades", "地图玩家数量升级" },
        { "Grenades", "手雷" },
        { "Health Upgrades", "生命值升级" },
        { "Extra Jump Upgrades", "额外跳跃升级" },
        { "Explosive Mines", "爆炸地雷" },
        { "Axe", "斧" },
        { "Tumble Launch Upgrades", "翻滚发射升级" },
        { "Stun Mines", "眩晕地雷" },
        { "Stun Grenades", "眩晕手雷" },
        { "Strength Upgrades", "力量升级" },
        { "Stamina Upgrades", "耐力升级" },
        { "Sprint Speed Upgrades", "冲刺速度升级" },
        { "Shockwave Mines", "震荡波地雷" },
        { "Shockwave Grenades", "震荡波手雷" },
        { "Bomb", "炸弹" },

        // --- Misc ---
        { "Mode: STRONG", "模式：强" },
        { "Mode: WEAK", "模式：弱" },
        { "Bread", "面包" },
        { "Apple", "苹果" },
        { "Golden Apple", "金苹果" },
        { "Cooked Beef", "烤牛排" },
        { "Iron Sword", "铁剑" },
        { "Diamond Sword", "钻石剑" },
        { "Iron Pickaxe", "铁镐" },
        { "Firework", "烟花" },
        { "Golden Deagle", "黄金沙鹰" },
        { "Keyblade", "钥匙剑" },
        { "Exploding Pumpkin", "爆炸南瓜" },
        { "Water Balloon", "水气球" },
        { "Roblox Bomb", "Roblox 炸弹" },
        { "Roblox Rocket Launcher", "Roblox 火箭发射器" },
        { "Subspace Tripmine", "量子诡雷" },
        { "Rainbow Pistol", "彩虹手枪" },
        { "True Knife", "临界匕首" },
        { "Moon Stick", "月亮法杖" },
        { "Illumina", "伊露米娜" },
        { "Ultraviolet Blaster", "紫外脉冲枪" },
        { "Blerdly's Halberd", "布勒德利之斧" },
        { "Golden AK47", "黄金 AK47" },
        { "Devilsknife", "恶魔之刃" },
        { "Roblox Paintball Gun", "Roblox 彩弹枪" },
        { "Nuclear Bomb", "裂变炸弹" },
        { "Freeze Gun (Stun enemies for 5s)", "冻结枪 (暂停怪物 5 秒)" },
        { "Freeze Gun", "冻结枪" },
        { "Venomous Sniper (Press Z to scope)", "剧毒狙击枪 (按 Z 开镜)" },
        { "Venomous Sniper", "剧毒狙击枪" },
        { "Rainbow Lucky Block (I wonder what's inside this...)", "彩虹幸运方块 (我也不知道里面有什么...)" },
        { "Rainbow Lucky Block", "彩虹幸运方块" },
        { "Monster Energy (15)", "魔爪饮料 (15)" },
        { "Monster Energy", "魔爪饮料" },
        { "M&M Peanut Chocolate Bag (50)", "M&M 巧克力 (50)" },
        { "M&M Peanut Chocolate Bag", "M&M 巧克力" },
        { "Fortune Healing Potion (65)", "幸运恢复药水 (65)" },
        { "Fortune Healing Potion", "幸运恢复药水" },
        { "Health Bloxy Cola (15)", "健康 Bloxy 可乐 (15)" },
        { "Health Bloxy Cola", "健康 Bloxy 可乐" },
        { "Muffet Cereal Box (20)", "Muffet 麦片盒 (20)" },
        { "Muffet Cereal Box", "Muffet 麦片盒" },
        { "Healing Gun (Shoot to heal teammates)", "恢复枪 (为队友恢复健康)" },
        { "Healing Gun", "恢复枪" },
        { "Medkit (150)", "绷带 (150)" },
        { "Medkit", "绷带" },
        { "Beast Minigun", "加特林机枪" },
        { "The Moonlight Greatsword", "月光巨剑" },
        { "Crimson Periastron", "绯红近星剑" },
        { "Summit Shaper", "斫峰之刃" },
        { "Candy Cane Basher", "拐杖糖" },
        { "Shedletsky Gubby", "Shedletsky Gubby 人偶" },
        { "Meowmere", "喵喵神剑" },
        { "Guts shotgun", "勇气霰弹枪" },
        { "Healing Staff", "治疗法杖" },
        { "Haunted Cheezburger [E] (10 seconds GODMODE)", "闹鬼芝士堡 (10秒上帝模式)" },
        { "Haunted Cheezburger", "闹鬼芝士堡" },
        { "Candy Bucket (100)", "糖果桶 (100)" },
        { "Candy Bucket", "糖果桶" },
        { "Comic Large Pencil", "漫画巨笔" },
        { "Explosive Snowball", "爆炸雪球" },
        { "Stop Sign", "停止标志" },
        { "Bloxiade (10 seconds speed boost)", "果立方 (10秒速度提升)" },
        { "Bloxiade", "果立方" },
        { "Teddy Bloxpin (50/50 chance to full heal or kill)", "泰迪·布洛克钉 (50%概率治愈或死亡)" },
        { "Teddy Bloxpin", "泰迪·布洛克钉" },
        { "Turkey Leg (40)", "火鸡腿 (40)" },
        { "Turkey Leg", "火鸡腿" },
        { "Pet Rock (This pet kills monsters easily, but they have short lifetime)", "岩宠 (这个宠物很容易杀死怪物，但生命短暂)" },
        { "Pet Rock", "岩宠" },
        { "Riff Ripper", "猩红撕裂者" },
        { "Spray Can", "喷罐" },
        { "Halloween Hammer", "万圣之锤" },
        { "Baguette", "法棍" },
        { "Pizza (40)", "披萨 (40)" },
        { "Pizza", "披萨" },
        { "Chips for Noobs (20)", "新手薯片 (20)" },
        { "Chips for Noobs", "新手薯片" },
        { "Xeno Zapper", "电击棒" },
        { "Xeno Basher", "电击剑" },
        { "Rebar Gun", "射钉枪" },
        { "Nobelisk", "锘石炸弹" },
        { "Pulse Nobelisk", "脉冲锘石炸弹" },
        { "Nobelisk Detonator", "锘石起爆器" },
        { "Rifle", "步枪" },
        { "Potion (20)", "伤药 (20)" },
        { "Potion", "伤药" },
        { "Super Potion (60)", "强效药水 (60)" },
        { "Super Potion", "强效药水" },
        { "Hyper Potion (120)", "厉害伤药 (120)" },
        { "Hyper Potion", "厉害伤药" },
        { "Max Potion (250)", "全满药 (250)" },
        { "Max Potion", "全满药" },
        { "Full Restore (500)", "全复药 (500)" },
        { "Full Restore", "全复药" },
        { "Moomoo Milk (100)", "哞哞牛奶 (100)" },
        { "Moomoo Milk", "哞哞牛奶" },
        { "Lemonade (70)", "柠檬汁 (70)" },
        { "Lemonade", "柠檬汁" },
        { "Soda Pop (50)", "劲爽汽水 (50)" },
        { "Soda Pop", "劲爽汽水" },
        { "Fresh Water (30)", "美味之水 (30)" },
        { "Fresh Water", "美味之水" },
        { "Energy Powder (60)", "元气粉 (60)" },
        { "Energy Powder", "元气粉" },
        { "Scatter Bang", "声弹" },
        { "Energy Root (120)", "元气根 (120)" },
        { "Energy Root", "元气根" },
        { "Remedy (60)", "中药 (60)" },
        { "Remedy", "中药" },
        { "Fine Remedy (100)", "好中药 (100)" },
        { "Fine Remedy", "好中药" },
        { "Superb Remedy (150)", "厉害中药 (150)" },
        { "Superb Remedy", "厉害中药" },
        { "Sweet Heart (20)", "心形甜点 (20)" },
        { "Sweet Heart", "心形甜点" },
        
        // --- Additional Cart/Vehicle Aliases ---
        { "Bunk C.A.R.T", "双层推车" },
        { "Big C.A.R.T.", "大型推车" },
        { "Big Bunk C.A.R.T", "大型双层推车" },

        // --- Walkie/Box/Hidey ---
        { "Hidey Box", "隐藏箱" },
        { "Walkie Talkie", "对讲机" },
        { "Walkie-Talkie", "对讲机" },
        { "WalkieTalkie", "对讲机" },
        { "Walkies", "对讲机" },
        { "Walkie Box", "对讲机礼盒" },
        { "WalkieBox", "对讲机礼盒" },
        { "WalkieTalkieBox", "对讲机礼盒" },
        { "Semibot Walkie", "半机械对讲机" },
        { "Walkie", "对讲机" },
        
        // --- Gun Revolver ---
        { "Revolver", "左轮枪" },
        { "Gun Revolver", "左轮枪" },
        { "Item Gun Revolver", "左轮枪" },
        { "Whip", "鞭子" },
        { "Melee Whip", "鞭子" },
        { "Item Melee Whip", "鞭子" },

        // --- Desert Props ---
        { "Desert Bird Cage", "沙漠鸟笼" },
        { "Desert Energy Crystal Chunk", "沙漠能量水晶块" },
        { "Desert Explosive Tower", "沙漠爆炸塔" },
        { "Desert Golfcart", "沙漠高尔夫球车" },
        { "Desert Popcorn Stand", "沙漠爆米花摊" },
        { "Desert Snow Globe", "沙漠雪球" },
        { "Desert Zero Grav Crystal", "沙漠零重力水晶" },
        { "Horse On Wheels", "轮上木马" },
        { "Rattle Snake", "响尾蛇" },
        { "Shooting Cowboy", "射击牛仔" },
        { "Springs", "弹簧" },
        { "Wizard Crystal", "巫师水晶" },
        { "Snake In A Can", "罐中蛇" },
        { "Lighter", "打火机" }
    };

    /// <summary>
    /// Translations for the body of a name once a location word or type word is gone; only
    /// TryGetBodyTranslation reads it. Several entries exist in both spaced and glued spellings,
    /// such as "GoldFish" and "Gold Fish", so either form reached by the lookups resolves. It uses
    /// the same case-insensitive comparer and the same key-uniqueness rule as ExactNameMap.
    /// </summary>
    private static readonly Dictionary<string, string> BodyMap = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase)
    {
        { "3D Printer", "3D打印机" },
        { "3 D Printer", "3D打印机" },
        { "Alchemy Station", "炼金台" },
        { "Animal Crate", "动物箱" },
        { "Baby Head", "婴儿头" },
        { "Banana Bow", "香蕉蝴蝶结" },
        { "Barrel", "桶" },
        { "Big Sample", "大型样本" },
        { "Bird Skull", "鸟头骨" },
        { "Blender", "搅拌机" },
        { "Bonsai", "盆景" },
        { "Boombox", "音响" },
        { "Bottle", "瓶子" },
        { "Broom", "扫帚" },
        { "Bug", "虫子" },
        { "Calculator", "计算器" },
        { "Camera", "相机" },
        { "Car", "汽车" },
        { "Cauldron Box", "坩埚箱" },
        { "Centrifuge", "离心机" },
        { "Chomp Book", "咬咬书" },
        { "Clown", "小丑" },
        { "Cocktail", "鸡尾酒" },
        { "Coffee Cup", "咖啡杯" },
        { "Coffin", "棺材" },
        { "Computer", "电脑" },
        { "Cool brain", "酷脑" },
        { "Creature Leg", "生物腿" },
        { "Crown", "王冠" },
        { "Cryo Pod", "冷冻舱" },
        { "Crystal", "水晶" },
        { "Crystal Ball", "水晶球" },
        { "Cube ball", "方块球" },
        { "Cube of Knowledge", "知识方块" },
        { "Cubic Sculpture", "立方雕塑" },
        { "Cubic Tower", "立方塔" },
        { "Diamond", "钻石" },
        { "Diamond Display", "钻石展示架" },
        { "Dinosaur", "恐龙" },
        { "Doll", "玩偶" },
        { "Dragon Skull", "龙头骨" },
        { "duck man", "鸭人" },
        { "Dumgolfs Staff", "杜姆高夫法杖" },
        { "Egg", "蛋" },
        { "Emerald Bracelet", "翡翠手镯" },
        { "Eraser", "橡皮" },
        { "Eye Ball", "眼球" },
        { "Eye of Orpigox", "奥匹戈克斯之眼" },
        { "Fan", "风扇" },
        { "Fire Extinguisher", "灭火器" },
        { "Fish", "鱼" },
        { "Flamethrower", "火焰喷射器" },
        { "Flashlight", "手电筒" },
        { "Flesh Blob", "肉团" },
        { "Forever Candle", "永燃蜡烛" },
        { "Fortune Card", "命运卡" },
        { "Frog", "青蛙" },
        { "Gem Box", "宝石箱" },
        { "Gem Burger", "宝石汉堡" },
        { "Globe", "地球仪" },
        { "Glowing Jar", "发光罐" },
        { "Goblet", "高脚杯" },
        { "Goblin Arm", "哥布林手臂" },
        { "Goblin Head", "哥布林头" },
        { "Golden Statue", "黄金雕像" },
        { "Golden Swirl", "金色旋纹" },
        { "GoldFish", "金鱼" },
        { "Gold Fish", "金鱼" },
        { "GoldTooth", "金牙" },
        { "Gold Tooth", "金牙" },
        { "Gramophone", "留声机" },
        { "Grandfather Clock", "落地钟" },
        { "Griffin Statue", "狮鹫雕像" },
        { "Guitar", "吉他" },
        { "Gumball", "口香糖球" },
        { "Handface", "手脸" },
        { "Hand Face", "手脸" },
        { "Harp", "竖琴" },
        { "HDD", "硬盘" },
        { "Heavy Water", "重水" },
        { "Horse", "马" },
        { "Ice Block", "冰块" },
        { "Ice Saw", "冰锯" },
        { "Icepick", "冰镐" },
        { "Instrument", "乐器" },
        { "Jackhammer", "风镐" },
        { "Kettle", "水壶" },
        { "Keycard", "钥匙卡" },
        { "ladybug", "瓢虫" },
        { "Laptop", "笔记本电脑" },
        { "Levitation Potion", "漂浮药水" },
        { "Love Potion", "爱情药水" },
        { "Magnifying Glass", "放大镜" },
        { "Map", "地图" },
        { "Master Potion", "大师药水" },
        { "Milk", "牛奶" },
        { "Money", "钱" },
        { "MonkeyBox", "猴子盒" },
        { "Monkey Box", "猴子盒" },
        { "Music Box", "音乐盒" },
        { "Ocarina", "陶笛" },
        { "Old Camera", "老式相机" },
        { "Pacifier", "奶嘴" },
        { "Painting", "画作" },
        { "Pendant", "吊坠" },
        { "Phone", "电话" },
        { "Piano", "钢琴" },
        { "Pills", "药丸" },
        { "PimpleGuy", "痘痘人" },
        { "Pimple Guy", "痘痘人" },
        { "Plane", "飞机" },
        { "Pocket Watch", "怀表" },
        { "Poison Chalice", "毒酒杯" },
        { "Power Crystal", "能量水晶" },
        { "Propane Tank", "丙烷罐" },
        { "Radio", "收音机" },
        { "Red Mushroom", "红蘑菇" },
        { "RubenDoll", "鲁本玩偶" },
        { "Ruben Doll", "鲁本玩偶" },
        { "Sample", "样本" },
        { "Sample Cooler", "样本冷藏箱" },
        { "Sample Cooler Wide", "宽样本冷藏箱" },
        { "Sample Six Pack", "六联样本" },
        { "Scale", "天平" },
        { "Science Station", "科研站" },
        { "Scream Doll", "尖叫玩偶" },
        { "Server Rack", "服务器机柜" },
        { "Ship in a bottle", "瓶中船" },
        { "SilverFish", "银鱼" },
        { "Silver Fish", "银鱼" },
        { "Small Gem", "小宝石" },
        { "Small Potion", "小药水" },
        { "Smartwatch", "智能手表" },
        { "Snow Bike", "雪地摩托" },
        { "Spider Potion", "蜘蛛药水" },
        { "Stapler", "订书机" },
        { "Star Wand", "星星魔杖" },
        { "Sword", "剑" },
        { "Tall Guy", "高个子" },
        { "Teeth Bot", "牙齿机器人" },
        { "Telescope", "望远镜" },
        { "Television", "电视" },
        { "Tentacle", "触手" },
        { "Time Glass", "时之沙漏" },
        { "Toast", "吐司" },
        { "Tooth", "牙齿" },
        { "Toy Monkey", "玩具猴" },
        { "Traffic Light", "红绿灯" },
        { "Tray", "托盘" },
        { "Troll Finger", "巨魔手指" },
        { "Trophy", "奖杯" },
        { "Unicorn Horn", "独角兽角" },
        { "Uranium Mug", "铀杯" },
        { "Uranium Mug Deluxe", "豪华铀杯" },
        { "Uranium Petri Dish", "铀培养皿" },
        { "Uranium Plate", "铀盘" },
        { "Usb stick", "U盘" },
        { "Vase", "花瓶" },
        { "Vase Big", "大花瓶" },
        { "Vase Chunky", "厚花瓶" },
        { "Vase Small", "小花瓶" },
        { "VHS", "录像带" },
        { "Vinyl", "黑胶唱片" },
        { "Wire Figure", "铁丝人偶" },
        { "Worm", "蠕虫" }
    };

    /// <summary>
    /// Returns the first hit along a fixed chain, from the most literal to the most altered form of
    /// the name. For example, "ValuableVaseBig(Clone)" misses ExactNameMap as "ValuableVaseBig" and
    /// as "Valuable Vase Big". Its display name "Vase Big" has no location word and resolves in
    /// BodyMap to 大花瓶. Null or blank input yields an empty string.
    /// </summary>
    public static string Translate(string rawName)
    {
        string cleanedName = CleanName(rawName);

        // Special case for CART
        if (string.Equals(cleanedName, "CART", System.StringComparison.Ordinal))
            return "C.A.R.T.运输车";
        // Case-insensitive, unlike the check above, so a raw "pocket_cart" (cleaned to "pocket
        // cart") also lands here.
        if (string.Equals(cleanedName, "Pocket CART", System.StringComparison.OrdinalIgnoreCase))
            return "C.A.R.T.小车";

        string translated;
        if (ExactNameMap.TryGetValue(cleanedName, out translated))
            return translated;

        // Second try on the CamelCase-split form. For example, "ItemMeleeWhip" becomes "Item Melee
        // Whip", which is a direct key.
        string splitWords = SplitWords(cleanedName);
        if (ExactNameMap.TryGetValue(splitWords, out translated))
            return translated;

        // From here on, the name has a glued "Valuable" and leading or trailing type words
        // removed. This re-cleans rawName rather than reusing cleanedName.
        string displayName = CleanDisplayName(rawName);
        // CleanDisplayName falls back to the cleaned name when stripping leaves nothing, so only a
        // name that cleans to nothing gets here, and cleanedName is then empty too.
        if (string.IsNullOrWhiteSpace(displayName))
            return cleanedName;

        // Catches type-word variants of exact names. For example, "ValuableSmall" misses twice
        // above, becomes display name "Small", and maps to 滚动珠（小）.
        if (ExactNameMap.TryGetValue(displayName, out translated))
            return translated;

        // Split form of the display name; it is also the text returned when every lookup below
        // misses.
        string splitDisplayWords = SplitWords(displayName);
        if (ExactNameMap.TryGetValue(splitDisplayWords, out translated))
            return translated;

        // The location-word step runs before BodyMap sees the whole name, so "Museum Vase Small"
        // yields 小花瓶. An exact key like "Wizard Crystal" already matched above and never gets
        // here. Once a location word matches, this succeeds even without a BodyMap hit and gives
        // the English body without the location word.
        if (TryTranslatePrefixedValuable(displayName, out translated) || TryTranslatePrefixedValuable(splitDisplayWords, out translated))
            return translated;

        // Last dictionary attempt, treating the whole display name as a body, e.g. "Vase Big"
        // gives 大花瓶.
        if (TryGetBodyTranslation(displayName, out translated) || TryGetBodyTranslation(splitDisplayWords, out translated))
            return translated;

        // The fallback keeps the normalized English words. For example, "ValuableFooBar(Clone)"
        // becomes display name "FooBar", split to "Foo Bar", and returns "Foo Bar".
        return splitDisplayWords;
    }

    /// <summary>
    /// Removes the "(Clone)" marker and separators, a glued leading "Valuable", and one leading and
    /// one trailing type word, and splits words. For example, "Item_GunRevolver" cleans to "Item
    /// GunRevolver", splits to "Item Gun Revolver", and returns "Gun Revolver". If stripping leaves
    /// nothing, it falls back to the prefix-normalized name.
    /// </summary>
    public static string CleanDisplayName(string rawName)
    {
        string cleaned = NormalizeLeadingValuablePrefix(CleanName(rawName));
        string strippedType = StripTypePrefix(cleaned);
        if (!string.IsNullOrWhiteSpace(strippedType))
            return strippedType;

        return cleaned;
    }

    /// <summary>
    /// Returns false for blank input or when there is no location word, letting Translate move on
    /// to BodyMap. Otherwise it always returns true, with either the BodyMap translation of the
    /// body or the body's split English words.
    /// </summary>
    private static bool TryTranslatePrefixedValuable(string value, out string translated)
    {
        translated = null;
        if (string.IsNullOrWhiteSpace(value))
            return false;

        string prefix;
        string body;
        if (!TrySplitPrefixAndBody(value, out prefix, out body))
            return false;

        if (TryGetBodyTranslation(body, out translated))
            return true;

        // No BodyMap entry for the body: for example, "Arctic FooBar" yields "Foo Bar", dropping
        // the location word.
        translated = SplitWords(body);
        return true;
    }

    /// <summary>
    /// Looks up BodyMap in three forms: as given, CamelCase-split, and with all whitespace removed,
    /// so "Gold Fish" and "GoldFish" both resolve. The second and third lookups are skipped when
    /// the variant differs from the input only by case, since the case-insensitive map would miss
    /// again.
    /// </summary>
    private static bool TryGetBodyTranslation(string value, out string translated)
    {
        translated = null;
        if (string.IsNullOrWhiteSpace(value))
            return false;

        if (BodyMap.TryGetValue(value, out translated))
            return true;

        string splitWords = SplitWords(value);
        if (!string.Equals(splitWords, value, System.StringComparison.OrdinalIgnoreCase) && BodyMap.TryGetValue(splitWords, out translated))
            return true;

        string compactWords = WhitespaceRegex.Replace(value, string.Empty);
        if (!string.Equals(compactWords, value, System.StringComparison.OrdinalIgnoreCase) && BodyMap.TryGetValue(compactWords, out translated))
            return true;

        return false;
    }

    /// <summary>
    /// Succeeds only when PrefixValueRegex matches and the trimmed body is non-empty. The prefix
    /// comes back trimmed, in the case it had in the input.
    /// </summary>
    private static bool TrySplitPrefixAndBody(string value, out string prefix, out string body)
    {
        prefix = null;
        body = null;

        var match = PrefixValueRegex.Match(value);
        if (!match.Success)
            return false;

        prefix = match.Groups[1].Value.Trim();
        body = match.Groups[2].Value.Trim();
        return !string.IsNullOrWhiteSpace(body);
    }

    /// <summary>
    /// Splits words first so glued type words become separate, then removes at most one leading and
    /// one trailing type word because both regexes are anchored. For example, "ItemVaseValuable"
    /// becomes "Item Vase Valuable" and then "Vase". Blank input gives an empty string, which
    /// CleanDisplayName treats as no result.
    /// </summary>
    private static string StripTypePrefix(string name)
    {
        if (string.IsNullOrWhiteSpace(name))
            return string.Empty;

        string normalized = SplitWords(name);
        normalized = LeadingTypePrefixRegex.Replace(normalized, string.Empty);
        normalized = TrailingTypeSuffixRegex.Replace(normalized, string.Empty);
        // Collapses any double spaces left around removed words before the final trim.
        normalized = WhitespaceRegex.Replace(normalized, " ");
        return normalized.Trim();
    }

    /// <summary>
    /// First normalization on every path. It drops each "(Clone)" (string.Replace is
    /// case-sensitive), turns separator runs into one space, and collapses whitespace; for example,
    /// "Vase_Big (Clone)" becomes "Vase Big". Null or blank input returns an empty string, so later
    /// regex calls never see null.
    /// </summary>
    private static string CleanName(string rawName)
    {
        if (string.IsNullOrWhiteSpace(rawName))
            return string.Empty;

        string cleaned = rawName.Replace("(Clone)", string.Empty).Trim();
        cleaned = SeparatorRegex.Replace(cleaned, " ");
        cleaned = WhitespaceRegex.Replace(cleaned, " ");
        return cleaned.Trim();
    }

    /// <summary>
    /// Removes only a leading glued or spaced "Valuable" and trims the rest. For example,
    /// "ValuableVase" and "Valuable Vase" both give "Vase", while "Valuable" alone is returned
    /// unchanged.
    /// </summary>
    private static string NormalizeLeadingValuablePrefix(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
            return string.Empty;

        return LeadingValuablePrefixRegex.Replace(value, string.Empty).Trim();
    }

    /// <summary>
    /// Spaces CamelCase and letter-digit boundaries, then normalizes separators and whitespace; for
    /// example, "VaseBig2" becomes "Vase Big 2". Regex.Replace throws on null, and every caller
    /// here passes a non-null string.
    /// </summary>
    private static string SplitWords(string value)
    {
        string result = LowerUpperBoundaryRegex.Replace(value, "$1 $2");
        result = LetterDigitBoundaryRegex.Replace(result, "$1 $2");
        result = DigitLetterBoundaryRegex.Replace(result, "$1 $2");
        result = SeparatorRegex.Replace(result, " ");
        result = WhitespaceRegex.Replace(result, " ");
        return result.Trim();
    }

    /// <summary>
    /// Fixed labels that do not consult ExactNameMap. English gets the English names and any other
    /// language value gets the Chinese ones, which equal the map's values for "Racing Vehicle" and
    /// "Cargo Vehicle".
    /// </summary>
    public static string GetVehicleDisplayName(bool isRacing, I18NRegistry.DisplayLanguage language)
    {
        if (language == I18NRegistry.DisplayLanguage.English)
        {
            return isRacing ? "Racing Vehicle" : "Cargo Vehicle";
        }
        return isRacing ? "赛车" : "载货车";
    }
}
