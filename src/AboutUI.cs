/*
 * Fills the about panel's label with six fixed lines, each a Chinese caption and its value.
 */
using UnityEngine;

public class AboutUI : MonoBehaviour 
{
	public UILabel content;

	void Start () 
	{
		// Plain assignment replaces any earlier text; the following lines append to it.
		content.text = "游戏名称:"+"雷电3D空战突袭"+"\n";
		content.text += "游戏类型:"+"射击"+"\n";
		content.text += "公司名称:"+"示例游戏公司"+"\n";
		content.text += "客服电话:"+"000-00000000"+"\n";
		content.text += "E-mail:"+"support@studio.example"+"\n";
		content.text += "网址:"+"http://www.studio.example"+"\n";
		
	}
}
