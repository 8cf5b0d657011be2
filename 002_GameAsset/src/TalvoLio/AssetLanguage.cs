/*
 * Holds one localized text entry as a language, key and text triple, empty strings by default.
 */
namespace TalvoLio {
	public class AssetLanguage {
		public string language;
		public string key;
		public string text;
	
		public AssetLanguage(){
			language = string.Empty;
			key = string.Empty;
			text = string.Empty;
		}

		public AssetLanguage( string _language, string _key, string _text ){
			language = _language;
			key = _key;
			text = _text;
		}
	}
}
