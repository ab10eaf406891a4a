/// <summary>
/// Holds the game's user-facing Japanese message texts as compile-time string constants, grouped by
/// screen. The groups include gacha, garage, character, vehicle, shop, title, download, team,
/// warehouse, friends, exploration, modification shop, expansion, sortie, settings and battle.
/// Callers read a constant by name and fill any {0}-style slots through composite formatting, so
/// they must supply an argument for every index up to the highest one used. Because these are const
/// fields, each value is copied into referencing code at compile time, so changing a text means
/// rebuilding that code. The same number recurs under different screens (_025 and _208 both do), so
/// only the full name identifies a message.
/// </summary>
internal static class MSG
{
	/// <summary>
	/// These two prompts differ only in the currency named, coins or tickets, and neither has
	/// format slots, so they can be shown as they stand.
	/// </summary>
	public const string MSG_ガチャ画面_046 = "プラチナコインを消費して、強力なパーツやキャラクターを手に入れよう！";
	public const string MSG_ガチャ画面_047 = "プラチナチケットを消費して、強力なパーツやキャラクターを手に入れよう！";
	/// <summary>
	/// The coin version promises a bonus for ten consecutive draws. The ticket version in _049
	/// states in red markup that tickets never earn it. The colour tags are literal text, so a
	/// display that does not interpret them would show them as typed.
	/// </summary>
	public const string MSG_ガチャ画面_048 = "プラチナコインを消費して高級ガチャを引こう！\r\n10回連続で引くとボーナスアイテムをプレゼント！";
	public const string MSG_ガチャ画面_049 = "スペシャルチケットを消費して高級ガチャを引こう！\r\n<color=red>（10回連続でのボーナスはチケットでは発生しません。）</color>";
	public const string MSG_ガチャ画面_050 = "ゴールドを消費して、強力なパーツやキャラクターを手に入れよう！";
	/// <summary>
	/// Warns that the selection contains parts of ぷちレア rarity or higher. The same wording exists
	/// again as separate constants in the vehicle and warehouse groups, so editing one leaves the
	/// others unchanged.
	/// </summary>
	public const string MSG_ガチャ画面_051 = "ぷちレア以上のパーツが含まれています。\r\n本当によろしいですか？";
	/// <summary>
	/// {0} receives the sale price. The full-width Ｇ after it is literal text, not a format
	/// specifier, so any digit grouping has to come from the argument or a specifier inside the
	/// braces.
	/// </summary>
	public const string MSG_ガチャ画面_052 = "選択したパーツを売却します。\r\n売価は{0}Ｇです。\r\n本当によろしいですか？";
	/// <summary>
	/// Follows the sale confirmation; {0} receives the gold gained.
	/// </summary>
	public const string MSG_ガチャ画面_053 = "{0}Ｇを入手しました。";
	/// <summary>
	/// States that the draw is blocked because the warehouse is over its limit. The limit value
	/// itself is not held here.
	/// </summary>
	public const string MSG_ガチャ画面_129 = "何でも倉庫に入る上限を超えているため\r\n異次元ガチャを回すことができません。\r\n何でも倉庫の拡張や、合成等で空きを\r\n確保してください。";
	/// <summary>
	/// {0} is the vehicle name, set inside corner quotes, so the argument should be the bare name
	/// without quotes of its own.
	/// </summary>
	public const string MSG_ガレージ画面_001 = "クルマ名「{0}」は『自走不能』です。\r\n搭乗者が設定されていません。\r\nクルマに搭乗するキャラクターを選択してください。";
	public const string MSG_ガレージ画面_002 = "チーム内にリーダーが設定されていません。\r\n出撃するにはチームのリーダーを設定してください。";
	/// <summary>
	/// _155 and _156 carry identical text, as do _002 and _158. They are independent constants, so
	/// keeping them in step means editing each. The 1 to 8 character range is display text in
	/// full-width digits only, and nothing in this class checks input length.
	/// </summary>
	public const string MSG_ガレージ画面_155 = "名前入力\r\nこの名前は後で変更することが可能です。\r\n<color=red>（１～８文字入力できます。）</color>";
	public const string MSG_ガレージ画面_156 = "名前入力\r\nこの名前は後で変更することが可能です。\r\n<color=red>（１～８文字入力できます。）</color>";
	public const string MSG_ガレージ画面_157 = "チーム内に自走不能なクルマが含まれています。\r\nチーム編成画面かクルマ画面にて、\r\nクルマの状態を確認してください。";
	public const string MSG_ガレージ画面_158 = "チーム内にリーダーが設定されていません。\r\n出撃するにはチームのリーダーを設定してください。";
	public const string MSG_ガレージ画面_222 = "レンタル時間が終了しました";
	public const string MSG_ガレージ画面_223 = "改造屋利用不可";
	/// <summary>
	/// The unlock hints name the required user class in full-width digits: 6 here, 10 in _225, 8 in
	/// the team group and 7 under sortie. These numbers are text only.
	/// </summary>
	public const string MSG_ガレージ画面_224 = "ユーザークラス「６」になると\r\n使用可能になります。";
	public const string MSG_ガレージ画面_225 = "ユーザークラス「１０」になると\r\n使用可能になります。";
	public const string MSG_ガレージ画面_252 = "レンタル報酬です。";
	public const string MSG_ガレージ画面_253 = "レンタル報酬";
	/// <summary>
	/// {0} receives the team identifier, so an argument of 2 renders as チーム2.
	/// </summary>
	public const string MSG_ガレージ画面_501 = "チーム{0}";
	public const string MSG_ガレージ画面_502 = "キャラクターやクルマをタップすることで、チームメンバーを入れ替えることができます。また、チーム名をタップすることでチームの名前を変更できます。";
	public const string MSG_ガレージ画面_503 = "チームに編成するキャラクターを選択してください。「キャラ比較」ボタンをタップすることでキャラクターのパラメーターが比較できます。";
	public const string MSG_ガレージ画面_504 = "チームに編成するクルマを選択してください。「クルマ比較」ボタンをタップすることでクルマの装備や性能が比較できます。";
	public const string MSG_キャラクター画面_028 = "ぷちレア以上のキャラクターが含まれています。\r\n本当によろしいですか？";
	/// <summary>
	/// Has four slots: {0} the receiving character, {1} the material character, {2} the skill and
	/// {3} the success rate. {1} appears twice, which composite formatting allows, so four
	/// arguments suffice. {3} is inserted as given, so any percent sign must come with the
	/// argument.
	/// </summary>
	public const string MSG_キャラクター画面_029 = "「{0}」に「{1}」の\r\n「{2}」を付加します。\r\n成功率は{3}です。\r\n\r\n合成後{1}とサポートキャラ全員は\r\nいなくなります。\r\n本当によろしいですか？";
	/// <summary>
	/// Has five slots. {0} is the base character, {1} the consumed one (used twice), {2} and {3}
	/// the value before and after, and {4} the rate. Passing only four arguments makes
	/// string.Format throw FormatException on {4}.
	/// </summary>
	public const string MSG_キャラクター画面_030 = "｢{0}｣に｢{1}｣を合成し、\r\n{2}が{3}になります。\r\n成功率は{4}です。\r\n\r\n合成後{1}はいなくなります。\r\n本当によろしいですか？";
	/// <summary>
	/// {0} is the base character and {1} the experience to be gained.
	/// </summary>
	public const string MSG_キャラクター画面_031 = "{0}に選択したキャラクターを合成します。\r\n取得経験値は{1}です。\r\n\r\n合成後、素材に選択したしたキャラクターは\r\nいなくなります。\r\n本当によろしいですか？";
	public const string MSG_キャラクター画面_032 = "このキャラクターのレベルは\r\n最大に達しているため選択できません。";
	public const string MSG_キャラクター画面_033 = "このキャラクターの全ての特技は、\r\nレベルが最大に達しているため選択できません。";
	public const string MSG_キャラクター画面_163 = "該当項目なし";
	public const string MSG_キャラクター画面_164 = "この項目は選択できません。";
	public const string MSG_キャラクター画面_165 = "すでに習得済みの特技と\r\n同じ特技を付与することはできません";
	public const string MSG_キャラクター画面_166 = "特技「{0}」が付加された！";
	public const string MSG_キャラクター画面_167 = "特技「{0}」のレベルが上昇した！";
	public const string MSG_キャラクター画面_168 = "このキャラクターの全ての特技は、\r\nレベルが最大に達しました。\r\nキャラクター選択画面へ戻ります。";
	public const string MSG_キャラクター画面_169 = "特技１は上書きできません。";
	public const string MSG_キャラクター画面_170 = "<color=red>新たに特技を追加します</color>";
	public const string MSG_キャラクター画面_251 = "このキャラクターのレベルは、\r\n最大に達しました。\r\nキャラクター選択画面へ戻ります。";
	/// <summary>
	/// _512 to _521 describe the three character synthesis modes and their selection steps as plain
	/// prose without slots. The five-supporter limit in _516 is only stated here.
	/// </summary>
	public const string MSG_キャラクター画面_512 = "キャラクター画面では、キャラクターの『特技付加』『特技ＬｖＵＰ』『強化合成』の３種類の合成が行えます。";
	public const string MSG_キャラクター画面_513 = "『特技付加』では合成元となったキャラクターに、特技を付加できます。また、サポート用に追加でキャラクターを合成すると成功確率が上昇します。";
	public const string MSG_キャラクター画面_514 = "特技を付加する枠を選択してください。ただし、一つ目の枠は選択できません。また、すでに特技が設定されている枠を選択する場合は、特技が上書きされます。";
	public const string MSG_キャラクター画面_515 = "特技付加に使用するキャラクターを選択してください。付加される特技は、一つ目の枠に設定された特技です。合成後、選択したキャラクターはいなくなります。";
	public const string MSG_キャラクター画面_516 = "サポートを最大５体まで追加することで、特技付加の成功確率を上昇させることが可能です。合成後、サポートに選択したキャラクターはいなくなります。";
	public const string MSG_キャラクター画面_517 = "『特技ＬｖＵＰ』では合成元キャラクターの特技を一つ選択し、レベルを上昇させることができます。合成するキャラクターによって成功確率は変化します。";
	public const string MSG_キャラクター画面_518 = "レベルを上昇させたい特技を選択してください。特技が設定されていない枠は選択することができません。";
	public const string MSG_キャラクター画面_519 = "『特技ＬｖＵＰ』の素材として使用するキャラクターを選択します。選択したキャラクターによって成功確率が変化します。合成後、選択したキャラクターはいなくなります。";
	public const string MSG_キャラクター画面_520 = "『強化合成』では、合成元となるキャラクターに対して、複数のキャラクターを合成し、経験値を得ることができます。";
	public const string MSG_キャラクター画面_521 = "合成用素材として使用するキャラクターを選択します。選択したキャラクターによって得られる経験値が変化します。合成後、素材として選択したキャラクターはいなくなります。";
	public const string MSG_クルマ画面_021 = "レベルアップ時にＬｖを上昇させる\r\n特性を選択してください。";
	public const string MSG_クルマ画面_022 = "おまかせ装備機能にて装備を変更しました。";
	public const string MSG_クルマ画面_023 = "クルマ{0}\r\n名前を登録してください。\r\n<color=red>（１～８文字入力できます。）</color>";
	public const string MSG_クルマ画面_024 = "クルマの登録が完了しました。";
	public const string MSG_クルマ画面_025 = "最初に『合成元』を\r\n選択してください。\r\n\r\n合成には素材が必要です。\r\n合成素材に使用したパーツは\r\n消失します。";
	public const string MSG_クルマ画面_026 = "ぷちレア以上のパーツが含まれています。\r\n本当によろしいですか？";
	public const string MSG_クルマ画面_027 = "選択したパーツを合成します。\r\n本当によろしいですか？";
	public const string MSG_クルマ画面_192 = "装備がありません";
	public const string MSG_クルマ画面_193 = "このパーツは選択できません";
	public const string MSG_クルマ画面_194 = "装備できるシャシーがありませんでした";
	public const string MSG_クルマ画面_195 = "装備できるエンジンがありませんでした";
	public const string MSG_クルマ画面_196 = "装備できるCユニットがありませんでした";
	public const string MSG_クルマ画面_197 = "変更できる装備がありません";
	public const string MSG_クルマ画面_198 = "固定武器は装備変更できません";
	public const string MSG_クルマ画面_199 = "クルマの登録が完了していません。\r\nこのまま登録を中止し別画面へ移動すると、\r\n選択したパーツなどの情報は全て破棄されます。\r\n登録を続ける場合は「キャンセル」を選択してください。";
	public const string MSG_クルマ画面_246 = "合成Lvが限界ですので合成できません。";
	public const string MSG_クルマ画面_249 = "選択されたシャシーには、\r\nすでに複数のパーツが装備されています。\r\nこのままクルマを登録する場合は、「これでＯＫ」を、\r\n別のシャシーを選択する場合は「キャンセル」を選択してください。";
	public const string MSG_クルマ画面_250 = "複数のパーツを含んだシャシーが選択されています。\r\nこのまま実行してよろしいですか？\r\n\r\n<color=red>※パーツは「何でも倉庫」へ送られます。</color>";
	public const string MSG_クルマ画面_254 = "この装備では自走不能になります。\r\nこのクルマは出撃不可能になりますが\r\nよろしいですか？";
	public const string MSG_クルマ画面_522 = "クルマ画面の『装備モード』では、クルマの装備を確認できます。装備一覧から項目をタップすることで、装備の変更が行えます。おまかせ装備ボタンをタップすると、自動的に装備が設定されます。";
	public const string MSG_クルマ画面_523 = "クルマ画面の『合成モード』では、クルマのパーツを合成できます。合成元となるパーツに、素材パーツを合成し、パーツを強化できます。素材パーツは失われます。";
	public const string MSG_クルマ画面_524 = "パーツの合成が完了しました。同じパーツを再度続けて合成を行う場合は『継続』のボタンを、合成元のパーツを変更する場合は『終了』のボタンをタップしてください。";
	public const string MSG_クルマ画面_525 = "赤く表示されている箇所は、おまかせ装備によって設定された装備品です。『変更前』『変更後』のタブを切り替えることで、装備品を比較できます。『装備を変更する』ボタンをタップすると、装備変更が実行されます。";
	public const string MSG_クルマ画面_526 = "クルマを新規に登録する場合は、『シャシー選択』と『おまかせ装備』の２種類の方法から登録することができます。";
	public const string MSG_クルマ画面_527 = "おまかせ装備によって設定された装備品です。『名前登録』ボタンをタップすると、装備変更が実行され、名前登録画面に切り替わります。";
	public const string MSG_クルマ画面_528 = "登録したいシャシーをタップしてください。『装備確認』ボタンをタップすると、現在表示中のシャシーが登録され、装備確認画面に切り替わります。";
	public const string MSG_クルマ画面_529 = "装備したいエンジンをタップしてください。『装備確認』ボタンをタップすると、現在選択中のエンジンが装備され、装備確認画面に切り替わります。";
	public const string MSG_クルマ画面_530 = "装備したいCユニットをタップしてください。『装備確認』ボタンをタップすると、現在選択中のCユニットが装備され、装備確認画面に切り替わります。";
	public const string MSG_クルマ画面_531 = "装備したい兵器パーツをタップしてください。『装備確認』ボタンをタップすると、現在選択中の兵器パーツが装備され、装備確認画面に切り替わります。";
	public const string MSG_クルマ画面_532 = "装備の一覧です。装備箇所をタップすると装備品を変更することができます。装備内容を確定する場合は、『名前登録』ボタンをタップしてください。";
	/// <summary>
	/// Lists monthly spending caps by age: under 16 up to 5,000 yen, 16 to 19 up to 20,000 yen, and
	/// no limit at 20 and over. The figures and their aligning spaces are literal, and nothing in
	/// this class encodes the caps, so editing them changes only what is displayed.
	/// </summary>
	public const string MSG_ショップ画面_089 = "あなたの年齢で一ヶ月に購入できる金額がきまっています。\r\n必ず正しい生年月日を入力してください。\r\n※年は西暦で入力してください。\r\n16歳未満　　　　　一ヶ月　5,000円まで\r\n16歳以上19歳以下　一ヶ月　20,000円まで\r\n20歳以上　　　　　金額制限はありません";
	/// <summary>
	/// {0} receives the coin balance after purchase.
	/// </summary>
	public const string MSG_ショップ画面_090 = "プラチナコインの購入が完了しました。\r\n現在の所持枚数　：{0}";
	public const string MSG_ショップ画面_091 = "プラチナコインの所持上限を超えてしまいます。\r\nプラチナコインを消費してから\r\n購入してください。";
	/// <summary>
	/// Takes two before-and-after pairs: {0} to {1} for coins and {2} to {3} for fuel. With 15
	/// coins and fuel at 40 of 100, the arguments would be 15, 5, 40, 100, matching the fixed cost
	/// of 10 coins and recovery to the maximum stated in the text.
	/// </summary>
	public const string MSG_ショップ画面_092 = "プラチナコインを10消費して、\r\n燃料を最大値まで回復します。\r\n\r\nプラチナコイン　　{0}　→　{1}\r\n燃料　　　　　　　{2}　→　{3}";
	public const string MSG_ショップ画面_093 = "燃料は満タンです。\r\n燃料回復の必要はありません。";
	/// <summary>
	/// {0}/{1} is current fuel over maximum, so 100 and 100 render as 100/100.
	/// </summary>
	public const string MSG_ショップ画面_094 = "燃料を回復しました。\r\n現在の燃料　{0}/{1}";
	public const string MSG_ショップ画面_095 = "選択したアイテムを購入します。\r\n購入する個数を選択してください。";
	/// <summary>
	/// {0} receives the item name and {1} the quantity bought.
	/// </summary>
	public const string MSG_ショップ画面_096 = "{0}を\r\n{1}個購入しました。";
	public const string MSG_ショップ画面_097 = "Ｇが不足しています。";
	public const string MSG_ショップ画面_098 = "今月の購入限度額を超えてしまうため\r\n購入することができません。";
	public const string MSG_ショップ画面_208 = "<color=red>プラチナコインが不足しています。</Color>\r\nプラチナコインの購入を行いますか？";
	public const string MSG_ショップ画面_209 = "課金処理が禁止されています。\r\n現在の端末の設定では課金処理が行えない可能性があります。";
	/// <summary>
	/// {0} sits inside full-width brackets and receives the error detail. The text warns that the
	/// purchase may still have succeeded and asks the user to check after restarting.
	/// </summary>
	public const string MSG_ショップ画面_210 = "課金アイテム購入時にエラーが発生しました。\r\n【{0}】\r\n購入処理が正常に行われている場合がありますので、\r\nアプリを再起動し「プラチナコイン購入画面」にて\r\nご確認ください。";
	/// <summary>
	/// Store communication errors are split by platform: App Store here, Google Play in _212 and
	/// the game server in _213.
	/// </summary>
	public const string MSG_ショップ画面_211 = "AppStoreとの通信でエラーが発生しました";
	public const string MSG_ショップ画面_212 = "GooglePlayとの通信でエラーが発生しました";
	public const string MSG_ショップ画面_213 = "ゲームサーバーとの通信でエラーが発生しました";
	public const string MSG_ショップ画面_214 = "課金エラー予備1";
	public const string MSG_ショップ画面_215 = "課金エラー予備2";
	public const string MSG_ショップ画面_216 = "文字列や、文字数の合わない値を\r\n入力することはできません。";
	public const string MSG_ショップ画面_533 = "ショップでは、プラチナコインやアイテムを購入したり、\r\nガチャで装備を整えたり、燃料を回復することができます。";
	public const string MSG_ショップ画面_534 = "TAP SCREEN!!";
	/// <summary>
	/// Precedes a redownload of everything except play data. It recommends Wi-Fi and warns that a
	/// sortie in progress cannot be resumed afterwards.
	/// </summary>
	public const string MSG_タイトル画面_128 = "プレイデータ以外の全データを破棄して、再ダウンロードを行います。\r\n大容量のダウンロードを行うため、Wi-Fi環境の通信を推奨します。\r\n実行しますか？\r\n\r\n※強制終了が頻発するなど、破損の可能性がある場合のみ\r\n　実行してください。\r\n※出撃中の場合、途中再開できなくなります。";
	public const string MSG_タイトル画面_230 = "招待コードをお持ちであれば入力してください。\r\n\r\n※招待コードの入力はこちらでのみ可能です。";
	public const string MSG_タイトル画面_231 = "招待コードを受け付けました";
	public const string MSG_タイトル画面_232 = "<color=red>データ引継ぎ完了！！</color>\r\n\r\nデータの引継ぎが完了いたしました。\r\n「閉じる」をタップしてゲームを再開してください。\r\n\r\n一度使用した引継ぎコードは、再度\r\nお使いいただくことはできません。\r\nゲーム再開後、新たに引継ぎコードを確認してください。";
	public const string MSG_タイトル画面_233 = "入力情報に誤りがあります。\r\nご確認のうえ、再度ご入力をお願いします。";
	/// <summary>
	/// Each of the three idle lines begins with the speaker's name before the opening quote, and
	/// none has slots.
	/// </summary>
	public const string MSG_タイトル画面_234 = "キャティ「たまには出撃してみませんか？」";
	public const string MSG_タイトル画面_235 = "キャティ「町の皆様が、あなた様の出撃を心待ちにしていますよ。」";
	public const string MSG_タイトル画面_236 = "キャティ「燃料の回復が完了しました。出撃準備をお願いします」";
	public const string MSG_タウン_561 = "ここはドゥームストーンの町です。\r\n今日は何をしますか？";
	public const string MSG_ダウンロード時_241 = "空き容量が不足しているデータのダウンロードができません。\r\nお手数ですが、一度アプリを終了して容量を確保してください。";
	public const string MSG_ダウンロード時_244 = "通信エラーが発生しました。\r\n一度タイトル画面へ戻ります。";
	public const string MSG_ダウンロード時_245 = "通信エラーが発生しました。\r\nWi-Fi環境など、通信しやすい場所で再度お試しいただくか、\r\nお時間をおいてのプレイをお願い致します。";
	/// <summary>
	/// Shown when the date rolls over, telling the user that play returns to the title screen so
	/// data can be reloaded.
	/// </summary>
	public const string MSG_ダウンロード時_248 = "日付が変更されました。\r\n正しくデータを読み込むため、一度タイトル画面へ戻ります。";
	/// <summary>
	/// Only states the rule that two characters with the same name cannot share a team.
	/// </summary>
	public const string MSG_チーム画面_003 = "同じ名前のキャラクターは\r\n同じチームに組みこめません。\r\n他のキャラクターを選択してください。";
	public const string MSG_チーム画面_004 = "チーム名変更\r\n新たなチーム名を入力してください。";
	public const string MSG_チーム画面_005 = "チーム名の変更が完了しました。";
	public const string MSG_チーム画面_006 = "このチームには「自走不能」のクルマが含まれています。\r\nこのままでは出撃できませんがよろしいですか？\r\n編成しなおす場合は「キャンセル」を選択してください。";
	public const string MSG_チーム画面_007 = "新たなクルマをレンタルする場合、\r\n現在レンタル中のレンタルタンクは返却されます。";
	/// <summary>
	/// Notes automatic return when the rental time ends, except while a quest is running. The
	/// exception is text only.
	/// </summary>
	public const string MSG_チーム画面_008 = "レンタルタンクを借りる時間を選択してください。\r\n※規定の時間が過ぎると自動で返却します\r\n（クエスト実行時を除く）";
	public const string MSG_チーム画面_009 = "以下の内容でクルマをレンタルしますか？";
	public const string MSG_チーム画面_010 = "<color=red>このレンタルタンクを返却しますか？</color>";
	public const string MSG_チーム画面_011 = "レンタルタンクのレンタルが完了しました。";
	public const string MSG_チーム画面_012 = "検索範囲条件";
	public const string MSG_チーム画面_013 = "レンタル料金の『最低値』を設定してください。";
	public const string MSG_チーム画面_014 = "レンタル料金の『最高値』を設定してください。";
	public const string MSG_チーム画面_015 = "金額を設定してください。";
	public const string MSG_チーム画面_016 = "以下のクルマを登録します。よろしいですか？";
	public const string MSG_チーム画面_017 = "登録が完了しました。";
	public const string MSG_チーム画面_018 = "<color=red>このレンタルタンクを返却しますか？</color>";
	public const string MSG_チーム画面_019 = "レンタルタンクを返却しました。";
	public const string MSG_チーム画面_020 = "レンタルタンクの登録は完了していません。\r\nこのまま登録を中止し別画面へ移動すると、\r\n変更が反映されませんがよろしいですか？\r\n編集を続ける場合は「キャンセル」を選択してください。";
	public const string MSG_チーム画面_200 = "このクルマは自走不能です。\r\nレンタルタンクに登録することはできません。";
	/// <summary>
	/// Stale-data notices for tanks and characters. _238 and _239 add a {0} naming the vehicle or
	/// character that turned out to be unusable or no longer owned.
	/// </summary>
	public const string MSG_チーム画面_201 = "タンクの情報が古いです。\r\n最新の情報に更新します。";
	public const string MSG_チーム画面_202 = "キャラクターの情報が古いです。\r\n最新の情報に更新します。";
	/// <summary>
	/// _217, _218 and _219 hold the same class-8 text, and _220 and _221 repeat each other. Each is
	/// its own constant.
	/// </summary>
	public const string MSG_チーム画面_217 = "ユーザークラス「８」になると\r\n使用可能になります。";
	public const string MSG_チーム画面_218 = "ユーザークラス「８」になると\r\n使用可能になります。";
	public const string MSG_チーム画面_219 = "ユーザークラス「８」になると\r\n使用可能になります。";
	public const string MSG_チーム画面_220 = "既にチームに登録されています。";
	public const string MSG_チーム画面_221 = "既にチームに登録されています。";
	/// <summary>
	/// {0} is appended directly after クルマ, so an argument of 3 yields クルマ3.
	/// </summary>
	public const string MSG_チーム画面_238 = "レンタルタンクの情報を更新したところ、\r\nクルマ{0}は自走不能、または未登録でした。\r\n別のクルマを選択してください。";
	public const string MSG_チーム画面_239 = "キャラクターの情報を更新したところ、\r\n{0}はすでに所持していませんでした。\r\n別のキャラクターを選択してください。";
	public const string MSG_チャレンジセンター画面_121 = "チャレンジハント報酬として以下のものが\r\nプレゼントボックスへ送られました。";
	public const string MSG_チャレンジセンター画面_535 = "チャレンジセンターでは、チャレンジハントの一覧や\r\n戦績、図鑑などが確認できます。";
	public const string MSG_チャレンジセンター画面_536 = "チャレンジハントの内容を閲覧でき、達成済みのチャレンジハントをタップすると報酬を受け取ることができます。";
	public const string MSG_なんでも倉庫_025 = "選択したパーツを合成します。\r\n本当によろしいですか？";
	public const string MSG_なんでも倉庫_034 = "ぷちレア以上のパーツが含まれています。\r\n本当によろしいですか？";
	public const string MSG_なんでも倉庫_035 = "選択したパーツを売却します。\r\n売価は{0}Ｇです。\r\n本当によろしいですか？";
	public const string MSG_なんでも倉庫_036 = "{0}Ｇを入手しました。";
	/// <summary>
	/// States that the last remaining chassis, engine, C unit or weapon part cannot be sold. _041
	/// states the same for the last character.
	/// </summary>
	public const string MSG_なんでも倉庫_037 = "「シャシー」「エンジン」「Ｃユニット」\r\n「兵器パーツ」の各項目ごとに、\r\n最後の一つのパーツは\r\n売却することはできません。";
	public const string MSG_なんでも倉庫_038 = "ぷちレア以上のパーツが含まれています。\r\n本当によろしいですか？";
	public const string MSG_なんでも倉庫_039 = "選択したキャラクターを売却します。\r\n売価は{0}Ｇです。\r\n本当によろしいですか？";
	public const string MSG_なんでも倉庫_040 = "{0}Ｇを入手しました。";
	public const string MSG_なんでも倉庫_041 = "キャラクターの最後の一体は\r\n売却することはできません。";
	public const string MSG_なんでも倉庫_042 = "選択したアイテムを売却します。\r\n売却する個数を選択してください。";
	public const string MSG_なんでも倉庫_043 = "{0}Ｇを入手しました。";
	public const string MSG_なんでも倉庫_044 = "選択した切り札を破棄します。\r\n本当によろしいですか？";
	public const string MSG_なんでも倉庫_045 = "「切り札名」を\r\n破棄しました。";
	/// <summary>
	/// {0} is the name in double corner brackets, {1} the description and {2} the remaining effect
	/// time, separated by blank lines.
	/// </summary>
	public const string MSG_なんでも倉庫_226 = "『{0}』\r\n\r\n{1}\r\n\r\n効果時間\r\n残り　{2}";
	public const string MSG_なんでも倉庫_227 = "『{0}』を使用しました。";
	/// <summary>
	/// States a hold limit of five trump cards, as text only.
	/// </summary>
	public const string MSG_なんでも倉庫_228 = "切り札がありません\r\n切り札は最大５枚まで所持できます";
	public const string MSG_なんでも倉庫_229 = "同じ切り札は、合成して強化することができます。\r\n合成する切り札をタップして選択して、\r\n「合成」コマンドをタップして合成します。";
	public const string MSG_なんでも倉庫_548 = "所持アイテムの一覧では、アイテム効果の確認が行えるほか、「売却する」ボタンをタップすることでアイテムを売却することができます。";
	public const string MSG_なんでも倉庫_549 = "所持切り札の一覧では、切り札効果の確認が行えるほか、「合成」ボタンで切り札の合成が、「廃棄」ボタンで切り札を廃棄することができます。";
	/// <summary>
	/// Warehouse status with {0} overall, {1} parts, {2} characters and {3} free space. _564 has
	/// the same layout with the free count in red, so both take the same four arguments in the same
	/// order.
	/// </summary>
	public const string MSG_なんでも倉庫_563 = "倉庫内状況：{0}　（パーツ：{1}　キャラ：{2}　空き：{3}）";
	public const string MSG_なんでも倉庫_564 = "倉庫内状況：{0}　（パーツ：{1}　キャラ：{2}　<color=red>空き：{3}</color>）";
	public const string MSG_プレゼントボックス画面_087 = "なんでも倉庫に入りきりません。\r\nなんでも倉庫を整理するか、拡張を行ってから\r\nプレゼントを受け取ってください。";
	public const string MSG_プレゼントボックス画面_088 = "以下のプレゼントを受け取りました。";
	public const string MSG_プレゼントボックス画面_247 = "現在、受け取れるプレゼントはありません。";
	/// <summary>
	/// States that presents are deleted ninety days after delivery; the period is text only.
	/// </summary>
	public const string MSG_プレゼントボックス画面_537 = "配信日から９０日過ぎたプレゼントは自動的に削除されます。";
	/// <summary>
	/// {0} receives another user's name and is followed by the honorific さん. _057 to _059, _062 and
	/// _063 follow the same pattern.
	/// </summary>
	public const string MSG_フレンド画面_054 = "{0}さんのフレンド人数が\r\n上限に達しています。\r\nフレンドになることができません。";
	public const string MSG_フレンド画面_055 = "あなたのフレンド人数が上限に達しています。\r\nこのユーザーをフレンドすることができません。";
	public const string MSG_フレンド画面_056 = "すでにフレンドになっています。";
	public const string MSG_フレンド画面_057 = "{0}さんからのフレンド申請を\r\n拒否しました。";
	public const string MSG_フレンド画面_058 = "{0}さんからのフレンド申請を\r\n承認しました。";
	public const string MSG_フレンド画面_059 = "{0}さんのフレンド登録を\r\n解除しました。";
	/// <summary>
	/// {0} is the user's own ID. _191 asks for a nine-digit number, a length given only as text.
	/// </summary>
	public const string MSG_フレンド画面_060 = "あなたのＩＤ：{0}\r\nお友達のＩＤを入力してフレンド申請しましょう！";
	public const string MSG_フレンド画面_061 = "該当するユーザーは\r\n見つかりませんでした。";
	public const string MSG_フレンド画面_062 = "{0}さんへフレンド申請を送りました。";
	public const string MSG_フレンド画面_063 = "{0}さんへフレンド申請を送りました。";
	public const string MSG_フレンド画面_064 = "現在、フレンドはいません。";
	public const string MSG_フレンド画面_065 = "現在、フレンド申請は届いていません。";
	public const string MSG_フレンド画面_191 = "９桁の数字を入力してください";
	public const string MSG_フレンド画面_538 = "ここでは、フレンド申請や確認、\r\nそして、現在のフレンドの管理などが行えます。";
	public const string MSG_フレンド画面_539 = "届いているフレンド申請の一覧を表示しています。ユーザーのキャラアイコンをタップすると、そのユーザーの戦績を表示します。";
	/// <summary>
	/// The confirmations _540 to _545 and _547 wrap the user name {0} in red markup, and some also
	/// colour the action word. Each takes one argument.
	/// </summary>
	public const string MSG_フレンド画面_540 = "<color=red>{0}</color>さんのフレンド申請を<color=red>承認</color>しますか？";
	public const string MSG_フレンド画面_541 = "<color=red>{0}</color>さんのフレンド申請を<color=red>拒否</color>しますか？";
	public const string MSG_フレンド画面_542 = "現在のフレンド一覧を表示しています。ユーザーのキャラアイコンをタップすると、そのユーザーの戦績を表示します。";
	public const string MSG_フレンド画面_543 = "<color=red>{0}</color>さんのフレンド登録を<color=red>解除</color>しますか？";
	public const string MSG_フレンド画面_544 = "<color=red>{0}</color>さんにフレンド申請を送りますか？";
	public const string MSG_フレンド画面_545 = "<color=red>{0}</color>さんにフレンド申請を送りますか？";
	/// <summary>
	/// Warns that giving up an exploration loses the items, trump cards and fuel used, and forfeits
	/// the safes won in battle.
	/// </summary>
	public const string MSG_マップ探索_124 = "探索を途中であきらめた場合、\r\n使用した道具・切り札・燃料は戻りません。\r\nまた、バトルで得た金庫を持ち帰る事ができません。\r\n探索をあきらめますか？";
	public const string MSG_マップ探索_125 = "他の切り札と合成するか、\r\n破棄する切り札を選択してください。";
	public const string MSG_マップ探索_131 = "トレーダー女";
	public const string MSG_マップ探索_132 = "「ここは、トレーダーキャンプです。\r\n　何かおひとつ、どうですか？";
	public const string MSG_マップ探索_133 = "「ありがとうございました！";
	/// <summary>
	/// Dungeon sequence texts run through _143. _136 holds two choice labels joined by a slash in
	/// one string, and _140 takes in {0} the name of whoever escaped.
	/// </summary>
	public const string MSG_マップ探索_134 = "ダンジョンを発見した！\r\n探索しますか？";
	public const string MSG_マップ探索_135 = "ダンジョンの探索を続けますか？";
	public const string MSG_マップ探索_136 = "探索する/やめる";
	public const string MSG_マップ探索_137 = "ダンジョンの探索を始めた！";
	public const string MSG_マップ探索_138 = "ダンジョン探索をやめることにした。";
	public const string MSG_マップ探索_139 = "どうやら、ダンジョンの一番奥にまで\r\nたどり着いたようだ。";
	public const string MSG_マップ探索_140 = "{0}は\nダンジョンを脱出した。";
	public const string MSG_マップ探索_141 = "しかし何も見つからなかった";
	/// <summary>
	/// {0} appears twice and is the found item, so one argument fills both. _152 is the shorter
	/// form without the second sentence.
	/// </summary>
	public const string MSG_マップ探索_142 = "なんと！\r\n{0}を見つけた！\r\n{0}を手に入れた！";
	public const string MSG_マップ探索_143 = "ここには何もないようだ。\r\nただ、風だけが吹いている……。";
	public const string MSG_マップ探索_144 = "トレーダー女";
	/// <summary>
	/// Offers a full tank for a stated 100 gold. _212 holds the two choice labels joined by a
	/// slash, _213 to _215 follow acceptance, _216 is for too little money and _217 is for a
	/// refusal.
	/// </summary>
	public const string MSG_マップ探索_145 = "「ここは、満タンサービスです。\r\n　１００Ｇで、クルマのSPを\r\n　満タンにしますよ。いかがですか？";
	public const string MSG_マップ探索_146 = "満タンにする/満タンにしない";
	public const string MSG_マップ探索_147 = "「かしこまりました。\r\n　では、満タンにしますね。";
	public const string MSG_マップ探索_148 = "「全車、SP！\r\n　まんたーーーん！";
	public const string MSG_マップ探索_149 = "「はい、OKよ！\r\n　では、良い旅を！";
	public const string MSG_マップ探索_150 = "「あら、おカネが足りないみたいね。\r\n　では、お気をつけて！";
	public const string MSG_マップ探索_151 = "「そうですか。\r\n　では、お気をつけて！";
	public const string MSG_マップ探索_152 = "なんと！\r\n{0}を見つけた！";
	/// <summary>
	/// {0} names whoever was teleported.
	/// </summary>
	public const string MSG_マップ探索_153 = "{0}は\r\n転送装置でテレポートした！";
	public const string MSG_マップ探索_154 = "この場所はすでに探知済みです。";
	public const string MSG_マップ探索_155 = "現在配信されているストーリーはここまでです。\r\n新たなストーリー配信をお待ち下さい。";
	public const string MSG_マップ探索_162 = "さらに探索を続けた。";
	/// <summary>
	/// Hint that flicking the button to the right uses the metal detector.
	/// </summary>
	public const string MSG_マップ探索_240 = "ボタンを右にフリックすると、金属探知機を使用します。";
	public const string MSG_レンタルタンク屋_546 = "ここでは、チームの編成やレンタルタンク関連など\r\nチームに関する設定を行うことが出来ます。";
	public const string MSG_レンタルタンク屋_547 = "<color=red>{0}</color>さんにフレンド申請を送りますか？";
	public const string MSG_改造屋_099 = "この装備はペイントできません。";
	/// <summary>
	/// {0} receives the total paint cost in gold.
	/// </summary>
	public const string MSG_改造屋_100 = "カラー変更の費用は\r\n合計{0}Ｇです。\r\nペイントを実行しますか？";
	public const string MSG_改造屋_101 = "ペイントが完了しました。";
	public const string MSG_改造屋_102 = "クルマ{0}\r\n名前を登録してください。";
	public const string MSG_改造屋_103 = "クルマ名の変更が完了しました。";
	public const string MSG_改造屋_104 = "選択したパーツを消費します。\r\n本当によろしいですか？";
	/// <summary>
	/// {0} is the number extracted and {1} the new total held. The zero case _106 takes only the
	/// total, as {0}, so the two need different argument lists.
	/// </summary>
	public const string MSG_改造屋_105 = "レアメタルを{0}個、抽出しました！\r\nレアメタル所持数：{1}";
	public const string MSG_改造屋_106 = "レアメタルはひとつも抽出できませんでした！\r\nレアメタル所持数：{0}";
	public const string MSG_改造屋_107 = "選択したパーツを改造します。\r\n本当によろしいですか？";
	public const string MSG_改造屋_108 = "限界突破改造により、合成Ｌｖの最大値が上昇しました！";
	/// <summary>
	/// {0} is the gold cost and {1} the metamite count. The padding spaces before the values are
	/// literal and line up only with these label lengths.
	/// </summary>
	public const string MSG_改造屋_109 = "穴改造には以下の物が必要です。\r\nゴールド　：　　　{0}Ｇ\r\nメタマイト：{1}個\r\n改造を行いますか？";
	public const string MSG_改造屋_110 = "穴改造が完了しました。";
	/// <summary>
	/// Takes the gold cost in {0}, and the red note warns that weapons in the closed hole are
	/// unequipped.
	/// </summary>
	public const string MSG_改造屋_111 = "穴をもとに戻すには以下の物が必要です。\r\nゴールド：{0}Ｇ\r\n改造を行いますか？\r\n<color=red>※塞いだ穴に装備していた兵器は、\r\n装備解除されます。</color>";
	public const string MSG_改造屋_112 = "穴をもとに戻しました。";
	/// <summary>
	/// _113 and _116 mirror each other for switching between double C unit and double engine. Each
	/// warns in red that the second unit of the removed modification is unequipped.
	/// </summary>
	public const string MSG_改造屋_113 = "このシャシーは、ダブルCユニットに改造済みです。\r\nダブルCユニットの改造を解除して、\r\nダブルエンジンの改造に変更しますか？\r\n<color=red>※ダブルCユニットの改造を解除した際の\r\n　Cユニット２は、装備解除されます。</color>";
	public const string MSG_改造屋_114 = "選択したパーツを改造します。\r\n本当によろしいですか？";
	public const string MSG_改造屋_115 = "ダブルエンジンの改造が完了しました。";
	public const string MSG_改造屋_116 = "このシャシーは、ダブルエンジンに改造済みです。\r\nダブルエンジンの改造を解除して、\r\nダブルCユニットの改造に変更しますか？\r\n<color=red>※ダブルエンジンの改造を解除した際の\r\n　エンジン２は、装備解除されます。</color>";
	public const string MSG_改造屋_117 = "選択したパーツを改造します。\r\n本当によろしいですか？";
	public const string MSG_改造屋_118 = "ダブルCユニットの改造が完了しました。";
	public const string MSG_改造屋_171 = "このシャシーは、\r\nこれ以上もとに戻すことはできません。";
	public const string MSG_改造屋_172 = "装備無し";
	public const string MSG_改造屋_173 = "未拡張";
	public const string MSG_改造屋_174 = "改造不可";
	public const string MSG_改造屋_175 = "固定武器あり";
	public const string MSG_改造屋_176 = "シャシーのダブルCユニット化が完了しました。";
	public const string MSG_改造屋_177 = "シャシーのダブルエンジン化が完了しました。";
	public const string MSG_改造屋_178 = "はじめに、ダブルエンジン化を行いたい、\r\n改造対象となるシャシーを選択してください。";
	public const string MSG_改造屋_179 = "ダブルエンジン化を行うには、\r\n『メタマイト』と言うアイテムが必要です。";
	public const string MSG_改造屋_180 = "はじめに、ダブルCユニット化を行いたい、\r\n改造対象となるシャシーを選択してください。";
	public const string MSG_改造屋_181 = "ダブルＣユニット化を行うには、\r\n『メタマイト』と言うアイテムが必要です。";
	public const string MSG_改造屋_182 = "ダブルエンジン化には、『メタマイト』が必要となります。\r\nメタマイトは、『デンジャラスゾーン』で取得できます。";
	public const string MSG_改造屋_183 = "ダブルエンジン化を行うことで\r\nエンジンを二つ装備できるようになります。";
	public const string MSG_改造屋_184 = "ダブルＣユニット化には、『メタマイト』が必要となります。\r\nメタマイトは、『デンジャラスゾーン』で取得できます。";
	public const string MSG_改造屋_185 = "ダブルＣユニット化を行うことで\r\nＣユニットを二つ装備できるようになります。";
	/// <summary>
	/// States a synthesis level cap of 99 and that the limit-break excess is discarded. Both facts
	/// are text only.
	/// </summary>
	public const string MSG_改造屋_186 = "合成レベルの最大値は「９９」です。\r\n限界突破改造によって余った上昇値は、\r\n切り捨てられますがよろしいですか？";
	public const string MSG_改造屋_187 = "選択されたパーツは\r\n合成レベルが最大値に達しているため、\r\n限界突破改造を行えません。";
	public const string MSG_改造屋_188 = "「限界突破改造」に成功しました！";
	public const string MSG_改造屋_189 = "現在、すべてのクルマが未登録であるため、\r\n改造が行えません。\r\nクルマ画面にて、１台以上のクルマを登録してから\r\n項目を選択してください。";
	public const string MSG_改造屋_190 = "このシャシーは、\r\nこれ以上穴を開けることはできません。";
	public const string MSG_改造屋_550 = "ここでは、クルマに関する改造が行えます。";
	public const string MSG_改造屋_551 = "初めにペイントを行うクルマを選択します。その後、左側でカラー選択、右側で場所の選択が行えます。";
	public const string MSG_改造屋_552 = "名前は1文字以上8文字以内でつけてください。";
	public const string MSG_改造屋_553 = "レアリティの高いパーツほど、レアメタルが抽出されやすくなります。";
	public const string MSG_改造屋_554 = "合成Lvが最大のパーツに対して、合成Lvの最大値を上昇させる改造です。";
	public const string MSG_改造屋_555 = "選択したシャシーに穴を追加することができます。";
	public const string MSG_改造屋_556 = "エンジンを2つ搭載できるダブルエンジンの改造ができます。";
	public const string MSG_改造屋_557 = "Cユニットを2つ搭載できるダブルCユニットの改造ができます。";
	public const string MSG_改造屋_562 = "穴改造を行ったシャシーをもとに戻すことができます。";
	/// <summary>
	/// _120 notes in red that a coin-only expansion does not raise the facility level, and _511
	/// takes the current value in {0}.
	/// </summary>
	public const string MSG_施設拡張画面_119 = "素材とゴールドを消費して、施設の拡張を行います。";
	public const string MSG_施設拡張画面_120 = "プラチナコインのみを消費して、施設の拡張を行います。\r\n<color=red>※施設レベルは上昇しません</color>";
	public const string MSG_施設拡張画面_505 = "拡張すると、燃料の上限が少し上昇します。";
	public const string MSG_施設拡張画面_506 = "拡張すると、戦闘時に得られる、\r\nキャラクター経験値と、お金が少し上昇します。";
	public const string MSG_施設拡張画面_507 = "拡張すると、登録できるクルマ台数が増えます。\r\n※プラチナコインでも拡張可能";
	public const string MSG_施設拡張画面_508 = "拡張すると、倉庫の収納数が増えます。\r\n※プラチナコインでも拡張可能";
	public const string MSG_施設拡張画面_509 = "拡張すると、戦闘時のクルマの性能が\r\n全体的に少し上昇します。";
	public const string MSG_施設拡張画面_510 = "拡張すると、戦闘時の特技の発動率が少し上昇します。";
	public const string MSG_施設拡張画面_511 = "拡張の上限に達しています。\r\n現在：{0}";
	/// <summary>
	/// {0} is the required class level. _123 takes the fuel cost in {0}.
	/// </summary>
	public const string MSG_出撃_122 = "このクエストに挑戦するには\r\n『{0}』以上のクラスレベルが必要です。";
	public const string MSG_出撃_123 = "消費燃料は『{0}』です。\r\nこのマップに挑戦しますか？";
	/// <summary>
	/// Says a sortie is still possible while the warehouse is full, but parts dropped in battle
	/// cannot be collected.
	/// </summary>
	public const string MSG_出撃_130 = "何でも倉庫に入る上限を超えているため\r\n戦闘でのドロップでパーツを取得できません。\r\n<color=red>※出撃は可能です。</color>\r\n\r\n戦闘でのドロップでパーツを取得するには、\r\n何でも倉庫の拡張や、合成等で空きを\r\n確保してください。";
	public const string MSG_出撃_203 = "ストーリー利用不可";
	public const string MSG_出撃_204 = "クエスト「１－１」をクリアすると\r\n使用可能になります。";
	public const string MSG_出撃_205 = "ユーザークラス「７」になると\r\n使用可能になります。";
	public const string MSG_出撃_206 = "ゲリライベント利用不可";
	public const string MSG_出撃_207 = "デンジャラスゾーン利用不可";
	public const string MSG_出撃_208 = "現在配信されているストーリーはすべてクリア済みです。\r\n新たなストーリー配信をお待ち下さい。";
	public const string MSG_出撃_243 = "マップの消費燃料が、燃料の最大値を超えているため、\r\nこのマップには出撃できません。";
	public const string MSG_出撃_558 = "キャラクターやクルマをタップすることで、チームメンバーを入れ替えることができます。右下の「このチームで挑む」ボタンをタップすると探索選択画面になります。";
	public const string MSG_設定画面_066 = "このユーザーアイコンでいいですか？";
	public const string MSG_設定画面_067 = "ユーザーアイコンを変更しました。";
	public const string MSG_設定画面_068 = "設定をデフォルトに変更すると\r\n自動的にリーダーキャラクターが\r\nユーザーアイコンとして表示されます。\r\n変更しますか？";
	public const string MSG_設定画面_069 = "デフォルトの設定に変更しました。";
	public const string MSG_設定画面_070 = "公式サイトへ遷移します。\r\nよろしいですか？";
	public const string MSG_設定画面_071 = "名前を入力してください。\r\n<color=red>（１～８文字入力できます。）</color>";
	public const string MSG_設定画面_072 = "名前を変更しました。";
	/// <summary>
	/// Takes {0} purchased, {1} free and {2} total coins. With 30 purchased and 12 free, the caller
	/// passes 42 as the total, because the text adds nothing itself. The red note says free coins
	/// are spent first.
	/// </summary>
	public const string MSG_設定画面_076 = "プラチナコインの内訳表示\r\n\r\n購入分プラチナコイン　　　：　　{0}枚\r\n無料入手分プラチナコイン　：　　{1}枚\r\n合計所持プラチナコイン　　：　　{2}枚\r\n<color=red>※無料入手分プラチナコインから消費されます</color>";
	public const string MSG_設定画面_077 = "プレゼントコードを入力してください";
	public const string MSG_設定画面_078 = "以下のアイテムがプレゼントボックスへ送られました。";
	public const string MSG_設定画面_079 = "入力されたコードは無効です。";
	public const string MSG_設定画面_080 = "このコードは使用済みです。";
	public const string MSG_設定画面_081 = "このキャンペーンで受け取れる\r\nアイテムの数が上限に達しています。";
	public const string MSG_設定画面_082 = "";
	public const string MSG_設定画面_083 = "ＨＴＭＬ";
	public const string MSG_設定画面_084 = "ＨＴＭＬ";
	/// <summary>
	/// Explains the ID and transfer code used to move data to a new device, including a 30-day
	/// validity that this class does not enforce.
	/// </summary>
	public const string MSG_設定画面_085 = "ゲームデータを引き継ぐために必要な\r\nＩＤと引継ぎコードの確認を行います。\r\n\r\nあなたのＩＤと引継ぎコードは、\r\n新しい端末にゲームデータを引き継ぐ際に\r\n必要になります。\r\n\r\n<color=red>※ＩＤと引継ぎコードを、他の人に教えないようにしてください。</color>\r\n<color=red>※引継ぎコードの発行の有効期限は30日です。</color>";
	/// <summary>
	/// {0} is the user ID, {1} the transfer code and {2} the expiry. The inquiry block after them
	/// is fixed text.
	/// </summary>
	public const string MSG_設定画面_086 = "あなたのＩＤ：\r\n{0}\r\n\r\n引き継ぎコード：\r\n{1}\r\n\r\n有効期限：\r\n{2}\r\n\r\n【お問い合わせ確認ダイアログ】\r\nお問い合わせ確認\r\nお客様の以下の情報は、お問い合わせの\r\n内容を正しく把握するために使用いたします。\r\n  ・ゲームＩＤ\r\n  ・ご利用機種\r\n  ・ご利用ＯＳのバージョン\r\n  ・アプリのバージョン　　";
	public const string MSG_設定画面_242 = "メーラーを起動します。\r\nメール送信の際にはプライバシーポリシーを\r\nご確認の上、ご送信ください。\r\n\r\n■問い合わせ対応について\r\n土日祝を除く月～金１０：００～１８：００\r\n※お問い合わせ内容によっては、返答に数日かかる場合もございます。\r\nあらかじめご了承ください。";
	/// <summary>
	/// _126 costs 10 coins and gives full SP, three extra turns and a doubled drop rate that never
	/// exceeds double. _127 and _237 take the fuel cost in {0}. On refusal, _127 returns to the
	/// map, while _237 fails the quest and returns to the garage.
	/// </summary>
	public const string MSG_戦闘画面_126 = "コンティニューして続けますか？\r\n全車SP満タン、ターン＋3、オマケにドロップ率2倍の\r\nサイコーの万全体制でリベンジできます。\r\n\r\n※プラチナコイン10消費します\r\n※何度リベンジしてもドロップ率は2倍を超えません。";
	public const string MSG_戦闘画面_127 = "燃料を{0}消費して戦闘を続けますか？\r\n3ターン追加に、なんとドロップ率2倍のオマケ付き！\r\n※続けない場合は、戦闘中に得た報酬を\r\n捨てて逃げ出しマップに戻ります。\r\n※何度戦闘を続けてもドロップ率は2倍を超えません。";
	public const string MSG_戦闘画面_159 = "獲得経験値";
	public const string MSG_戦闘画面_160 = "戦利品なし";
	public const string MSG_戦闘画面_161 = "燃料不足です\r\n回復しますか？";
	public const string MSG_戦闘画面_237 = "燃料を{0}消費して戦闘を続けますか？\r\n3ターン追加に、なんとドロップ率2倍のオマケ付き！\r\n※続けない場合は、クエスト失敗となり\r\nクエスト中に得た報酬全てを捨ててガレージに戻ります。\r\n※何度戦闘を続けてもドロップ率は2倍を超えません。";
	/// <summary>
	/// {0}/{1} is current over maximum fuel after the recovery and the spend to continue.
	/// </summary>
	public const string MSG_戦闘画面_255 = "燃料を回復し、\r\n戦闘継続の燃料を使用しました。\r\n現在の燃料　{0}/{1}";
	/// <summary>
	/// States that battle loot is received only after the quest is cleared.
	/// </summary>
	public const string MSG_戦利品画面_560 = "戦闘で入手した戦利品一覧です。これらはクエストクリア後に入手します。";
}
