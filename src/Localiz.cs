/*
 * Holds the game's English text in a single static string array, and callers pick each string by
 * its numeric position in that array. The class has no methods, and its only member is the array,
 * which a static field initializer builds before the type's first use. Because an index picks a
 * string rather than a key, every caller depends on the exact order of the entries. Many entries
 * are sentence fragments, so callers appear to join several neighbouring entries together with
 * names or numbers.
 */
using UnityEngine;

/// <summary>
/// Being static, the class cannot be instantiated or inherited. All text is therefore read through
/// Localiz.str, for example Localiz.str[2], which yields "Racehorse:". The array is built once, so
/// later reads return the same string objects until someone replaces the array.
/// </summary>
public static class Localiz {
	
	public static string[] str = {

		"M","F","Racehorse:","'s contract duration has ended. Do you want to renew?",
		"Year","Year\u3000 \u3000  ","","Change contract \n","renew contract \n",


		
		"Looks like you don't have enough cash.",
		"Enthusiastically discuss \nthings with the secretary","'s contract has been renewed",
		"new contract has been established.","The stable is full.",
		"Return to \ncontract renewal","Sell horse","Retire horse",



		"Understood. Let me handle that.", "Secretary's saving", 
		"receive \n\n", "Price: \u3000", "", 
		"Return to \ncontract renewal","Receive \nSecretary's saving",
		"Insufficient D-coins \nWould you like to purchase D-coins?", 
		"Shop", "Medium Ranch", "Large Ranch", "Dream Ranch", "Medium Stable",
		"Large Stable", "Ultimate Stable", "Expand facility",

		"Insufficient Action Points \n",
		"do you want to give this?", "do you want to use this?",
		"do you want to purchase and use this?", "",
		
		"do you want to purchase and use this?",
		"Quan.:                ", "do you want to use this?",
		"Insufficient Cash", "Insufficient D-coins \nWould you like to purchase D-coins?",
		" has given", " has used","Shop",
		"Weight:", "→", "Fatigue:",

		"%" ,"→", "%",
		"Action Points fully restored!",


		"Mission in progress","Mission complete!",


		"\u3000", "Difficulty:", "★", "Capital ", "ten thousand G", "D-coin ","",
		"Stallion Ｐ ", "Rewards:", "", "number", "Rewards '", "' x ",
		"have \nsent to your Gift Box.", "Diet Menu",


		"Rehabilitation Menu",
		"Fatigue has reached the limit. The horse needs to rest for awhile. [FF4500]Hot Spring[FFFFFF] can fully recover the fatigue.",

		"Fatigue has reached the limit. The horse needs to rest for awhile. [FF4500]Hot Spring[FFFFFF] can fully recover the fatigue.", "Fatigue has reached the limit. Once the accumulated fatigue in training, races, or others reaches 100%, the horse needs to rest.", "Although the horse can't train or participate race during rest, Hot Spring can fully recover the horse instantly.", "Here is a Hot Spring ticket, have it a go.", "Fatigue won't affect on the horse abilities on races before reaching 100%", "However if the rest is too long, the horse might need to be retired before its best status.", "The ability meter indicates how much potential the horse can be developed.", "The horse icon on the growth meter that gradually moves right every month until the horse reaches its recession period.", "When the ability meter is in the left-hand side of the horse icon, it means that it's harder to train horse abilities to the best when retired.", "Especially those talented horses, they need more training to bring up their full potential.", "The horse is obviously too fat. \nlet it drinks water and goes on a diet.", "The horse looks too thin. The stamina has decreased to [1E90FF]80%[FFFFFF]. \nUse [FF4500]Honey[FFFFFF] to recover weight loss.", "The horse looks too thin. The stamina has decreased to [1E90FF]60%[FFFFFF]. \nUse [FF4500]Honey[FFFFFF] to recover weight loss.", "The horse looks too thin. The stamina has decreased to [1E90FF]48%[FFFFFF]. \nUse [FF4500]Honey[FFFFFF] to recover weight loss.", "The horse looks too thin. The stamina has decreased to [1E90FF]36%[FFFFFF]. \nUse [FF4500]Honey[FFFFFF] to recover weight loss.", "The horse looks pretty thin. The stamina has decreased to [1E90FF]24%[FFFFFF]. Use[FF4500]Honey[FFFFFF] to maintain the best weight.", "The horse looks thin. The stamina has decreased to [1E90FF]16%[FFFFFF]. [FF4500]Honey[FFFFFF] would be a great choice.", "The horse looks slightly thin. The stamina has decreased to [1E90FF]8%[FFFFFF]. Use [FF4500]Carrot[FFFFFF] to maintain the best weight.", "The horse looks very hungry. \npasture is a great choice.", "The horse looks very thirsty. \nwater is a great choice.", 

		"It looks like Fatigue has been accumulated a lot. \nthe horse won't preform well in the race. Hot Spring is a great choice at this time.\n", "It looks like Fatigue has been accumulated a lot. \nAcupuncture  is a great choice at this time.", "It looks like Fatigue has been accumulated a little. \nHorse brush  is a great choice at this time.", 
		"It is relaxing. \nGive it a touch.",



		"Weight:", "→", "Fatigue:", "%",
		"→", "%", " Weight: +      Kg", "Fatigue:-        %",  

		"Quan.:             ", "",
		"Win <5 million Races","Win <10 million Races",  "Win <16 million Races",
		"Win Open Races", "Woodchips Training","Slope Training","Gate Training",


		"Swimming Training",

		"<5 million is the second level after winning New Horse Race or No Wins Race. Take it easy on this one!",
		"Next challenge <10 million level. Choose your races carefully according to the horse's adaptation!",
		"Races before <16 million level are all conditional races. Win this and we will promote to Open group!",
		"You finally reach the highest level, Open Group. Although the best horses are around here, you can definitely win!",
		"Never doubted you!\nEasily won at <5 million level!",
		"The special reward as promised, which is the training equipment for the Woodchips Training!",
		"Woodchips Training can increase route adaptation. The number of races you can choose will also increase!",
		"Next challenge would be <10 million level! I think you can win it easily, can't you?",
		"Never doubted you!\nEasily won at <10 million level!",
		"The special reward as promised, which is Slope Training equipment!",
		"Slope Training increases explosiveness. For horses sitting midfield or back-finisher, it is a critical attribute!",
		"Next challenge is the <16 million level! It would be a walk for you!",
		
		"Never doubted you!\nEasily won at <16 million level!",
		"The special reward as promised, which is Gate Training!",
		"Gate Training increases the starting speed. For pacesetter or front horses, it is important attribute!",
		"Last, challenge an Open Race! You will definitely succeed!",
		"Never doubted you!\nEasily won at Open race!",
		"The special reward as promised, which is Swimming Training!",

		"Swimming Training can improve multiple abilities on average.",
		"Never doubted you! won an open race from lower level!",
		"Here are all the Promised special rewards!",

		"Honey", "Hot Spring","Power drink",
		"11 Consecutive Dream Stallion Draw Ticket",

		"If you enjoy the game, would you do a favour give us a 5 star at App Store?", 
		"Proceed to App Store to give us a rating!\nThe rewards will be sent to Gift box after you compete it.",
		"The Secretary Mission concludes here. It is so touching to see you worked that hard for me.", 
		"…huh?\nNot for me?",
		"Well then. You are a extraordinary horse owner now!",

		"Your destiny lies on Japanese Derby....no....it should be the world's finest, Prix de l'Arc de Triomphe!", 
		"At last, I will send you all the Secretary Mission completion reward. \nDon't be modest! Use it!", "'",
		"'", "","Yrs ", "Yrs ",


		"hello ,\nSorry to keep you waiting! \nI am the ranchman.",
		"I will teach you the basis of operating the ranch. ",
		"Right now, there is one racehorse ready in the ranch. \nLet's take him to the race.",

		"First, press the [00FFFF]horse icon[FFFFFF] to select the horse.",
		"We now have more detail on the horse.",

		"Let's name the horse. \nIt is pretty importance job to give a inspireful name for this future star. ",
		"[FFFFFF]…,\nNice name!",
		"Great, let's move the horse to the [FFFFFF]stable[FFFFFF] with all sort of fancy training equipments.",
		"Please press the [00FFFF]Enter stable[FFFFFF] button.",

		"How are you doing, mate?\nI am the horse trainer responsible for the stable.",
		"Horse owner decide which kind of [00FFFF]Training[FFFFFF] for your racehorses to improve its abilities or register for a [00FFFF]Race[FFFFFF]!",
		
		"Oh, I see potential from him! \nWe should take him for [00FFFF]Training[FFFFFF] right away.",
		"Please press the [00FFFF]Training[FFFFFF] button.",


		"In the training menu,\nWe can mix and match the most suitable [FF4500]Training[FFFFFF] combination for your horse.",
		"Slide between [00FFFF]Dirt[FFFFFF], [00FFFF]Solo[FFFFFF], [00FFFF]Normal[FFFFFF] to change the training mode.",
		"If you're in a rush, I could advice training combination simply by pressing the [00FFFF]Advice[FFFFFF] button.",
		"When we are done with the setting.\nplease click [00FFFF]Start Training[FFFFFF] the button.",


		"The horses need their [FF4500]diet[FFFFFF] after training. Let's replenish the [FF4500]Weight[FFFFFF] lost during training.",
		"It's still 2kg away from [FF4500]the best weight[FFFFFF]. Feed it some [00FFFF]Pasture[FFFFFF].",

		"If the horse is underweight, it wouldn't have enough [FF4500]Stamina[FFFFFF] in the race. On the contrary, if the horse is overweight, his top [FF4500]Speed[FFFFFF] will decline.",
		"Seems it is in a good shape.\nWe should put him in a [00FFFF]Race[FFFFFF] this month.",

		"Please press the [00FFFF]Race[FFFFFF] button.","Congratulation on your first win! What a great news! [00FF00]",
		"[FFFFFF] has just promoted to [FF4500] <5 Million[FFFFFF] group!",
		"Every time you win a race, the horse will be promote from [FF4500]New horse(No Wins)[FFFFFF]→[FF4500]<5 Million[FFFFFF]→[FF4500]<10 Million[FFFFFF]→[FF4500]<16 Million[FFFFFF]→[FF4500]Open Group[FFFFFF].",
		"Open Group can register for Japanese Derby, Arima Kinen, and other well known [FF0000]G1 races[FFFFFF]!",

		"Well, it seems too early to talk about these...... Let's win a [FF4500]<5 Million[FFFFFF] race first!",
		"I will send you a [FF0000]special reward[FFFFFF], once you have your victory on the [FF4500]<5 Million[FFFFFF] group.!",
		"Do your best, my dear!",
		"Complete the [FF4500]Secretary Mission[FFFFFF],\nYou will gradually build up your own legacy.",

		"Every time you complete the mission, you will get a new [FF4500]training facility[FFFFFF], please challenge them.",
		"Tutorial",

		"Each horse can proceed [00FFFF]Training[FFFFFF] and [00FFFF]Race[FFFFFF] once every month.",
		"Since you have done training and entered a race this month.\nPress the [00FFFF]PASS[FFFFFF] button,\nThe [FF4500]Calendar[FFFFFF] will move on a month."
		,"When the [FF4500]Calendar[FFFFFF] moves on a month, [FF0000]1 point[FFFFFF] of [FF4500]Action Points[FFFFFF] (AP) be consumed.",

		"[FF0000]1 Action point[FFFFFF] will be consumed by [00FFFF]Training[FFFFFF], [00FFFF]Race[FFFFFF] will consume [FF0000]2 Action Points[FFFFFF], and[FF0000] 1 point will be recover every 5 minutes[FFFFFF].",
		"[FF4500]Condition[FFFFFF], [FF4500]Fatigue[FFFFFF], [FF4500]Weight[FFFFFF], and other [FF0000]Horse Conditions[FFFFFF] will have slight change as calendar moves on.",
		"It is critical to win in [00FFFF]Races[FFFFFF] by adjusting the [FF0000]condition[FFFFFF] with [00FFFF]Training[FFFFFF].\nIt all depends on how well you manage them!",
		
		"April is [00FFFF]breeding season[FFFFFF]. Let's select horses for [FF4500]breeding[FFFFFF] in the ranch.",
		"Press [00FFFF]Purchase Mare[FFFFFF], you can purchase [FF4500]Mare[FFFFFF] with the [FF4500]Cash[FFFFFF] you won in races.",
		"You purchased great [FF4500]Mare[FFFFFF]! Now go get a [FF4500]Stallion[FFFFFF].",
		"[FF4500]Stallion[FFFFFF] can be obtained at [00FFFF]Stallion Draw[FFFFFF].",
		"Select '[00FF00]Ever Blue[FFFFFF]', the [FF4500]Mare[FFFFFF] you just purchased.",
		"Then press the [00FFFF]Breeding[FFFFFF] button.",

		"The [00FFFF]breeding[FFFFFF] progress is completed.\nThe [FF4500]Foal[FFFFFF] will be born in next March.\nI can't wait to see the new born foal!",
		"Tutorial",
		"This wraps up the tutorial for training and breeding. We are looking forward to the day that your horse wins G1!",
		"To celebrate this wonderful moment, please accept my gift to breed a even stronger horse.",

		"Carrot", "Honey", "Power drink","Friend points","D-coin",
		"Items can be claim from this [00FFFF]Gift Box[FFFFFF].",

		"Would you want to download all game data?\n","Loading time will be shortened with all game data downloaded.\n\n","※Downloading time varies on different network environment.\n",
		"\u3000Average Time: ~10 minutes through Wi-Fi \n", "※You can choose Download All under option menu.",
		
		"Downloading all the game data.\nLoading time will be shortened.",
		"※Download time varies on different network environment.\n※You can abort download by pressing cancel button.",
		
		"Yrs ","【Real Horse Racing】 Horse Owner",
		
		" your horse "," has dominated in ",
		
		"!",
		"【Real Horse Racing】 Horse Owner",
		
		" your foal "," has born in your ranch!",
		"\n【Invitation Gift Code】", "",
		
		"【Real Horse Racing】 Horse Owner",
		" your horse "," has dominated in ",
		
		"!",
		"【Real Horse Racing】 Horse Owner"," your foal "," has born in your ranch!",
		
		"#Real Horse Racing\n【Invitation Gift Code】",
		
		"#Real Horse Racing",
		
		"Male","Female","Age 0", "\u3000", "of", "That went smoothly!\nIt looks gorgeous!","of",
		
		"foal.",
		"That went smoothly!\nIt is a rare white horse!!!","foal!","[FFFFFF]? \nA great name!","There is not enough place for foal in the ranch.",
		

		"There is no room in your ranch. What a pity, but we have to give up a foal.",
		"Would you like to expand the ranch?","Expand facility","Sell foal",
		
		"Male","Female","Yrs","－－－", "Please enter the horse name.\nSire:",

		"\nDam:","－－－", "Change horse name", "^[ァ-ヴ!ー]+$",
		
		"'","'\nIs this name okay?",
		
		"You can only use \n2 to 20 English characters for horse name.","Unnamed Foal",
		
		"You can only use 2 to 20 English characters for horse name.","You can only use English characters for horse name.",
		"There is a problem for the horse name.\nPlease revise.",
		
		"The horse name already exists.\nPlease use another name.","We heard the horse name before.\nPlease revise.","Error",
		
		"Notification", "Age-1 horse sales", "Purchase Horse", "D",
		
		"Year","Registered","In the race","Purchase Horse",
		
		"Stallion Draw","Only horses in Open group can enter Duel Race. Please promote to Open Group first",
		"Shop","Expand ranch button","Expand stable button",
		
		"Would you want to\nreturn to the Login Page?","This is where we starts the Tutorial. Let's move on to your first victory!",
		
		"Entering stable. Looking forward to its debut!","April is the month for breeding. Which do you want to match up this year?","[FFFFFF] has retired.",
		
		"Return to ranch as a mare?","Network interrupted \nReturning to the Main Page","Let's proceed to the racecourse!","Insufficient Action Points \nDo you want to use items?",
		
		"Insufficient Action Points \nWould you want to purchase and use items?","Sell Foal","Sell dam",
		
		"Horses in Open group can enter Duel Race! Let's move on to Duel Race Racecourse.",
		
		"Login Rewards","Mare:","Foal:",
		
		"Racehorse:","\n(Left",
		
		"\n(Left","Year",
		
		"Month","Small Ranch","Medium Ranch","Large Ranch",
		
		"Dream Ranch","Small Stable","Medium Stable","Large Stable",
		
		"Ultimate Stable",

		"Woodchips Training has added! Woodchips Training can extend route adaptation.","Slope Training has added! Slope Training can improve explosiveness.",

		"Gate Training has added! Gate Training can make horses faster at Start.", "Swimming Training has added! Swimming Training can averagely train multiple abilities simultaneously.",


		"By \n","Sold","Breeding","There are still \n", "months until\nfoal is born",
		"Information","not the age for breeding.\nLet's wait until the next year.",

		"is very difficult to breed Foal at this age \n. We should let it retires.",

		"Breeding can only be done in April.","Breeding",
		
		"In March","will deliver soon. I can't wait.",
		
		"Enter stable","There are still" ,"month left\nto enter stable",
		
		"Information", "Basic training in progress. The horse is growing healthy.",
		
		"It's ready for entering stable, there is no problem for the time being.", "Do you want it to enter stable?",
		
		"This horse no longer applicable for any race.\nWe can only retire it.", "There is no room in your stable.",
		"Your horse can't enter the stable.",
		
		"Do you want to expand the stable?","Expand facility","Rest until","Race","Information","do you\nwant to retire?",
		
		"Maximum mare limit reached.\nDo you really want to retire the mare?","Maximum stallion limit reached.\nDo you really want to retire the stallion?",
		"has not yet to qualify as stallion.\nDo you really want to retire the horse?\n",
		
		"There is still a lot of space for the horse to improve.\nIt seems too early to retire it....", "I don't think the horse is declining.\nThere should be a while for the horse to do its best.","Although I feel lonely,\nthanks for all the efforts you made.",
		
		"do you want to make it a mare?","do you want to make it a stallion?",
		
		"Error occurred.","retired.","The mare will inherit the legacy\nwith its the next generation.", "Very active as a Racehorse.\nSo excited that it will become a stallion.",
		
		"Friends","Shop","Search","Replenish stallion","Sell stallion","Items","Player Details",
		
		
		"Record","Facility Expansion","Gifts","Notification",
		
		"Dirt","Turf",

		" Place","Female","Male","Primary jockey:",
		
		"Results:","Races","Wins","Prize won:",
		
		"Total prize:","Right turf:",
		
		"Left turf:","Right dirt:",

		"Left dirt:","One hundred million","Ten thousand",

		"Under maintenance",
		
		"Duel Race","Duel Race","Duel Race","Duel Race",
		
		"Race results","Duel Race","Duel Race","Manage setting in game.",

		"Cache files has been loaded","Cache files downloading\nprogress has cancelled.",
		
		"Enter", "Download all racecourse data.\nIt might take several minutes\nbased on the condition of Cache files","ZaltevikID connection failed.", "Cache files cleared.",
		
		"Downloading all the game data.\nLoading time will be shortened.",
		
		"※Download time varies on different network environment.\n※You can abort download by pressing cancel button.",

		"Registration complete.", "Registration already exists.",
		
		"The game data\nhas been registered by other ZaltevikID.",	"The ZaltevikID\nhas registered other game data.",
		
		"Error occurred(",
		
		"Test",
		
		"Win ","       "," popular","Yrs","The horse looks very nervous. It's difficult for it to show its strength.",
		
		"The horse looks slightly nervous. It might not be able to show its strength.", "The horse is obviously too fat. Looks like the horse can barely raise it's foot.","The horse looks too thin. Really worried about its Stamina.", "Muscles are flexible and jumpy. The condition is perfect.",
		
		"Powerful legs. Focus and you will get the best results.", "Shining hair, With powerful steps. It's looking good.", "Condition is fine. Hope that it will perform well.",
		
		"Not energetic at all. The horse can't even focus.",

		"Racecourse","News","Racecourse",

		"Racecourse","Race results","Racing colours design", 

		"Let's choose Racing colours design.\nThere are six design styles.", "Racing colours body colour","Then please choose body colour.", "Racing colours pattern colour","At last, please choose pattern colour.",
		
		"Player Details",
		
		"Headgear","Choose headgear colour. Headgear is the one that covers the horse head and looks like a mask.",
		
		"Goggle","Choose goggle colour. Goggle is the one that is equipped on the horse nose and floats.","Legging","At last, please choose legging colour.", 
		
		"We're all set! Once everything is confirmed, we will be heading to your ranch.","Your name have to be within 20 English characters \n!",
		
		"That name is not suitable.... Could you \nreconsider it?","For ranch name, please use English and number.",
		
		
		"…,\nGreat! It's honour to meet you.",
		"Nice to meet you!\nI am your secretary. \nI will be assisting you from now on.",
		
		"Well, before that, can I have your \nname please?",
		
		"Do you want to return to the main page","This looks like the name I can't read. Can I ask you another name?",

		"The invitation ID doesn't exist \nPlease confirm whether it is correct again","Can I have your name?",

		"Headgear","Please select the colour of the [FF4500]Headgear[FFFFFF] as harness. You can change it anytime in the option.",
		
		"Racing colours","Please choose [FF4500]Racing colours[FFFFFF] pattern. You can change design or colour later as well.",

		"Unset",

		"Unset","Error","ZaltevikID connection failed.","Failed.",

		"Data \nof the ZaltevikID you just entered doesn’t exist \n.","Inheriting succeeded.","You can't inherit your account due to different platform.",

		"Downloading necessary data. It can be\n interrupted, but the loading time before races will be longer.", "※Download time varies on different network environment.",

		"Notification","The latest version has released.\nPlease update to latest version.","Different training methods can improve horse abilities and adjust condition.",
		
		" 's"," run together as a company horse! Training effects improved greatly.",
		
		"It looks like fatigue has been accumulated a little. Don’t make the horse work too hard.","The horse looks pretty fat. definitely not the condition to race.","The horse looks slightly fat, and needs to add some training.","The horse looks very weak. Stamina will be insufficient, let's change the diet.",
		
		"Training has finally come to the end. There is nothing to do if you lose the race.","The worst condition… . You can improve it later.",
		"The best condition. Look forward to the race.","Nice action. The horse looks like it's in a great condition.","The condition is still not good.",
		
		"The condition finally improved, but it's still not good.","Finally get rid off the worst condition.",
		"Maintaining at the best condition, hold on to it.","Although the condition is declining, the action looks not bad.","The condition seems not so good.","Well, the condition seems to have decline a lot.",
		
		"The horse doesn't have any aggressiveness.","The body has remembered the feeling of starting.","Trained intensively in the swimming pool.","The horse is not as active as always. Probably the growth peak has passed.",

		"Connection error","Unable to load D-coin table. Please check Internet connections and try again..(E03)","Close","Connection error","Unable to load D-coin table. Please check Internet connections and try again..(E01)",
		
		"Close","Connection error","Unable to load D-coin table. Please check Internet connections and try again..(E02)",
		
		"Close","Connection error","Unable to load D-coin table. Please check Internet connections and try again..(E01)",
		
		"Close","Connection error","Unable to load D-coin table. Please check Internet connections and try again..(E02)",

		"Close","Confirm","The D-coins transaction is not completed. The transaction will be re-executed.",

		"Connection error","Data cannot be transmitted. Please check Internet connections and try again..(E01)","Close",

		"Connection error","Data cannot be transmitted. Please check Internet connections and try again..(E03)","Close",

		"Connection error","Data cannot be loaded. Please check Internet connections and try again..(E03)","Close","Connection error","Data cannot be transmitted. Please check Internet connections and try again..(E03)",

		"Close","Connection error","Data cannot be loaded. Please check Internet connections and try again..(E03)","Close",

		"Cancel purchase","Unable to complete purchase","Close",
		
		"Connection error","Data cannot be transmitted. Please check Internet connections and try again..(PE03)","Close","Connection error","Unable to load game information. Please check Internet connections and try again..(E01)",
		
		"Close","Connection error","Data cannot be transmitted. Please check Internet connections and try again..(PE01)",
		
		"Close","Connection error","Data cannot be transmitted. Please check Internet connections and try again..(PE02)","Close","Thank you for your purchase","Complete the purchase",
		
		"Close","Connection error","Data cannot be transmitted. Please check Internet connections and try again..(PE04)",
		
		"Close","Connection error","Data cannot be transmitted. Please check Internet connections and try again..(PE05)","Close",
		
		"Connection error","Data cannot be transmitted. Please check Internet connections and try again..(PE06)",
		
		"Close","Connection error",
		
		"Unable to load game information. Please check Internet connections and try again..(E01)","Close","Connection error","Data cannot be transmitted. Please check Internet connections and try again..(PE01)","Close","Connection error",
		
		"Data cannot be transmitted. Please check Internet connections and try again..(PE02)","Close","Thank you for your purchase","Complete the purchase","Close",

		"Loading files failed \nreturn to the main page",

		"＜賽事名＞", "＜級別＞", "＜馬場＞", "＜賽道＞","＜路程＞", "＜天氣＞", "＜馬場＞", "＜出賽匹數＞", "＜最受歡迎馬名＞"
		,"＜十分緊張馬名＞", "＜稍為緊張馬名＞", "＜絕佳出閘馬名＞", "＜良好出閘馬名＞", "＜稍為遲了出閘馬名＞", "＜遲了出閘馬名＞", "Minute", "Second", "＜1000米通過時間＞", "＜第1名馬名＞", "＜第2名馬名＞", "＜第3名馬名＞", "＜第4名馬名＞"
		,"＜第5名馬名＞", "＜第6名馬名＞", "＜第7名馬名＞", "＜第8名馬名＞", "＜第9名馬名＞", "＜第10名馬名＞", "＜第11名馬名＞", "＜第12名馬名＞", "Current", "place", "＜最受歡迎馬位置＞",
		
		"＜馬群長度＞", "＜最快馬名＞", "＜耗盡體力馬＞", "＜實況對象馬名＞", "＜現排名＞", "＜馬號＞", "In", "Out",
		
		"＜選取跑道＞", "＜與前方差距＞", "＜與後方差距＞", "White", "Black", "Red", "Blue", "Yellow", "Green", "Orange",
		
		"Peach", "＜號色＞", "＜ｎ連勝＞","＜十分緊張馬名＞", "＜稍為緊張馬名＞", "＜遲了出閘馬名＞", "＜稍為遲了出閘馬名＞", "＜絕佳出閘馬名＞", "＜良好出閘馬名＞",

		"＜","＜", "＞", "ZALTEVIK", "Racecourse", "Nose", "Head", "Neck",

		"Distance", "Sapporo", "Hakodate", "Fukushima", "Niigata", "Tokyo", "Nakayama", "Chukyo", "Kyoto", "Hanshin",

		"Kokura", "Meydan", "Longchamp", "Turf", "Dirt", "New horse", "No Win", "<5 million",

		"<10 million", "<16 million", "Open", "Sunny",

		"Cloudy", "Rainy", "Night", "Firm", "Good", "Yielding",

		"Soft", "M",

		"F", "Age", "Races", "Wins", "One hundred million", "Ten thousand", "It looks like fatigue has been accumulated a lot later.\nWe should choose an easier training this week.",

		"Weight decreased a lot lately.\nWe should choose an easier training this week.",

		"Train evenly in swimming Pool.", "Improve gate starting by gate training.", "Improve distance by woodchips training.", "Improve acceleration by slope training.", "Improve stamina by dirt training.", "Improve speed by turf training.",

		"Training failed.", "Yrs", "M", "Retire", "New horse",

		"No Wins", "<5 million", "<10 million", "<16 million", "Dark Chestnut", "Brown", "Black", "Bay", "Dark Bay", "Gray", "White", "M", "F",

		"(±0)", "(±0)",

		"One hundred million", "Ten thousand", "Ｇ",

		"Sky and land are blessing the birth of this horse! A miraculous horse in a thousand years is now born!", "You can see the king style as soon as it was born! A legendary horse in a hundred years is now born!", "With such a great style! A great horse in a decade is now born!", "Feel that the horse is talented! Expect that it will be active on the big stage!", "The horse has a great feeling. Expect that the horse will be active!", "Looks like you can put a great hope on the horse, train it carefully!", "Hope the horse can be trained to be a fabulous Racehorse.","Network connection failed.\nPlease revise network setting and \nretry with a good connection.",

		"Return to main page", "Under maintenance!", "Connection timed out", "Network connection failed\nwill return to main page", "Authentication failed.\nwill return to main page", "Chestnut", "Let's move toward France!", "Funabashi", "Ohi", "Kawasaki", "Morioka", "Urawa", "Seoul", "Busan", "Jeju", "Shop", 

		"Insufficient capital \nDo you want to purchase capital?", 

		"Let's move toward the U.S.A.!", "Let's move toward Dubai!", "Network connection failed\nreturn to main page",

		"Error",

		"Races", "Wins", "Santa Anita",

		 "Sha Tin", "Ascot","This horse", "There are still horses not breeding\nor entering stable. Do you want to\nproceed to the next month?","Cancel",

		"3D Race Horse Breeding game 'Real Horse Racing' has begun! Let's make the best horses together!", 

		"Items has expired.","Incompatible old files found, \nwill clear cache files.\n\n",
		
		"It takes a moment to clear cache files.",

		"Clearing files succeeded", "Downloading Racecourses data \nbased on the condition of Cache files \nit might take up to minutes.",

		"Congratulation!\nYou complete the dream of all horse lovers in the world,\nyou finally dominated Prix de l'Arc de Triomphe!", "I can't believe that…It's like dreaming! Our stable has such an excellent horse, I am really proud!", "Congratulation!\nwon the world's top race and become the no.1 horse owner in the world!", "And I am the secretary of the number one horse owner in the world! I will follow you for the rest of my life!", "Congratulation!\nYou finally won the title of the best dirt horse in the world!", "I am so happy that the day has come...\nI am really blessed!\nI will also stay with you from now on!", "Congratulation!\nYou put a new name on the history\nof racehorse in the world!", "Our stable has \nanother irreplaceable medal.\nI am really happy, horse owner!", "Congratulation!\nYou put a new name on the history\nof racehorse in the world again!", "Congratulation!\nLet's pursue wonderful dream together from now on!",

		"…horse owner, I want to ask for a favour.", "[FFFFFF] please let this horse challenge Prix de l'Arc de Triomphe! This horse can definitely achieve our dream!", "Prix de l'Arc de Triomphe is the world's top race held in France! You can be the real number one horse owner of the world if you win!", "Horse owner, let[00FF00]", "challenge[FFFFFF]", "this race! This horse will definitely succeed!", "…horse owner, I want to ask for a favour.", "[FFFFFF]Let the horse challenge Breeders’ Cup Classic! This horse will shock the world!", "Breeders’ Cup Classic is held in the U.S.A. and it is the world's top dirt race! The prize is five hundred million G!", "Horse owner, let[00FF00]", "challenge[FFFFFF]", "this race!", "Horse owner! We received the invitation of [00FF00]", "[FFFFFF] from Dubai!", "It's Dubai World Cup! The best chance to prove that our horse is the best in the world!", "Dubai World Cup is a super huge race held by United Arab Emirates, and the prize is six hundred million G!", "Horse owner! We received the invitation of [00FF00]", "[FFFFFF] from Dubai! Head to Dubai World Cup for the race!", 

		"Prix de l'Arc de Triomphe", "Breeders’ Cup Classic", "Dubai World Cup", "Hong Kong Sprint",

		"Hong Kong Mile", "Hong Kong Cup", "Hong Kong Vase", "We have received an invitation for [00FF00]",

		" to go to [FFFFFF]", "! Please let this horse enter the race.", "One step closer to the throne \nof the world's strongest sprinter!\nCongratulation!", "Become famous by a race among the best Hong Kong mile horses\nin!\nCongratulation!", "Proved \nthe strength of this horse in Asia!\nCongratulation!", "Fully exert \nin overseas races you are not accustomed to!\nCongratulation!", "Then head to Hong Kong!","?",

		"Castrate", "Successful loading of Cache files",

		"Cancelled Loading of Cache files.", "Unable to restart downloading.\nThe latest version has released.\nPlease update to the latest version.", "Downloading all the game data.\nLoading time will be shortened.",

		"※Download time varies on different network environment.\n※You can abort download by pressing cancel button.",

		"Cancel",

		"Gifts",

		"Left", "Days", "Hours", "Minutes", "Seconds",

		"Supporting items about search or data in the game.",

		"Check the login status of ZaltevikID,\nExamine the current data(Invitation ID: [ff0000]", "[000000])\nwhether able to inherit data.", "Because there is no game data,\nyou are unable to use this function.",

		"Restart downloading data,\nand start to repair data.\nBecause the data is big,\nrecommend downloading through Wi-Fi.", "Search", 

		"Repairing downloaded data...\nThe page might freeze during the\nprocess, please wait patiently.", "The data has been downloaded again successfully.","The restart of downloading \ndata is stopped.", "[ff0000]Error(E1)[000000]\nUnable to start downloading data.",

		"Please Confirm the playing data!\n", "Invitation ID:", "Owner name:", "Horse name:", "Years played:",

		"Last playing day:",

		"Unable to find playing data.", "Loading failed \nreturning main page",

		"12 or 24 month-old foal is able to use the function, 'Quick Access to stable',", "would you want receive the notification?", "The notification 'Quick Access to stable' is set.",

		"Quick Access\nto stable", "is going to \n'Quick Access to stable' now. Confirm?",

		"There is no room in stable.\nDo you want to expand the facility?", "have entered stable.",

		"Let's play Real Horse Racing!", "Send invitation", "person has been invited.\nYou can get Honey x3,Power drink x3\nin the gift box.","person has been invited.\nThere is still ", "person left\nto obtain rewards!", "Person", "Invite", "Sent", "Login failed", "Agree again failed",

		"Request failed", "Not able to access the data.", "Today", "Send", "There is no friends to send message.", "person has been received message.\nYou can get Carrot x3,Hot Spring x3\nin gift box.", "person has been received message.\nThere is still ",

		"person left\nto obtain rewards!", "Send message", "Invite friends to play Real Horse Racing together every day, and claim precious items!",

		"Betting", "Happy Valley", "Proceed next month?",

		"Horse racing news", "Could you do me a favour?",

		"Please take [00FF00]", "[FFFFFF] to KGVI&QES! This horse has everything to win the race.", "KGVI&QES is the greatest British race of all time!", "We will shock the whole Europe by winning the race!", "Congratulation!\nSuch a honour to be part of this traditional race champion team!", "Holding the trophy at the origin of house racing...\nI am so touched!\nIt is my biggest blessing as trainer!", "Congratulation!\nYou have become the legend of horse racing!",

		"Let's head to UK!","KGVI & QES",
		
		""};   
}
