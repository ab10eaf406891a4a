/*
 * Shows the predicted success rate and the request button in a lower panel. The rate is kept in
 * m_seikou_num, so a value set before the prefab exists is displayed by create(). Both start-in
 * hooks disable the button each time the panel starts, and the main screen enables it once a
 * material is chosen.
 */
using valnetor;
using static UCSS;
using UnityEngine;

public class CUiGarageCharaSkillLvupD1 : CUiPrefab
{
    private enum eOBJECT_ID : int
	{
		WINDOW = 0,
		GOUSEI_BTN,
		MAX,
	};
	
	private enum eTEXT_ID : int
	{
		TEXT_SEIKOU_NUM = 0,
		MAX,
	};

	private int			   m_seikou_num = 0;
	private Text[]         text_obj	    = new Text[(int)eTEXT_ID.MAX];

	public CUiGarageCharaSkillLvupD1()
	{
	}

	public override void initialize()
	{
		CUiManager.add_prefab(this);
		m_seikou_num				          = 0;
	}
	
	public override void load()
	{
		CUiManager.load_file("left_under02_skillLvUP", "textmesh");
	}
	
	public override void create()
	{
		menu_prefab				   = CUiManager.create_object("left_under02_skillLvUP");
		menu_object				   = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object[(int)eOBJECT_ID.WINDOW]					= new GameObject2(menu_prefab.FindObject("bg_left_top_under08"));
		menu_object[(int)eOBJECT_ID.GOUSEI_BTN]				= new GameObject2(menu_prefab.FindObject("btn_tokugilvup_tokugilvup"));
		text_obj[(int)eTEXT_ID.TEXT_SEIKOU_NUM]				= Text.Find(menu_prefab, "charapage_successnum");
		set_seikou_num(m_seikou_num);
	}

	/// <summary>
	/// false grays the button to half brightness and blocks touches; true restores full colour and
	/// touches.
	/// </summary>
	public void set_enable_gousei_btn(bool flag)
	{
		if(flag==false){
			menu_object[(int)eOBJECT_ID.GOUSEI_BTN].SetColorRGB(new Color(0.5f, 0.5f, 0.5f, 1.0f));
			menu_object[(int)eOBJECT_ID.GOUSEI_BTN].SetTouchEnabled(false);
		}
		if(flag==true){
			menu_object[(int)eOBJECT_ID.GOUSEI_BTN].SetColorRGB(new Color(1.0f, 1.0f, 1.0f, 1.0f));
			menu_object[(int)eOBJECT_ID.GOUSEI_BTN].SetTouchEnabled(true);
		}
	}
	
	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("left_under02_skillLvUP");
		menu_prefab.Delete();
	}

	public override void start_in_before()
	{
		set_enable_gousei_btn(false);
	}
	
	public override void start_in_after()
	{
		set_enable_gousei_btn(false);
	}

	/// <summary>
	/// Before create() the value is only stored, and create() then displays it.
	/// </summary>
	public void set_seikou_num(int num)
	{
		m_seikou_num = num;
		if(menu_prefab == null) return;
		text_obj[(int)eTEXT_ID.TEXT_SEIKOU_NUM].SetText(m_seikou_num);
	}
}
