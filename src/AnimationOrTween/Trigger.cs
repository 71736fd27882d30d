/*
 * Input events that can start playback; True and False variants name one state of hover, press,
 * activate or select.
 */
namespace AnimationOrTween
{
	public enum Trigger
	{
		OnClick,        
		OnHover,        
		OnPress,        
		OnHoverTrue,    
		OnHoverFalse,   
		OnPressTrue,    
		OnPressFalse,  
		OnActivate,     
		OnActivateTrue, 
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
