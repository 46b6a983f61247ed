/*
 * Keeps a table from key to text and expands keys embedded in a sentence by looking them up.
 * setKey adds or overwrites entries, and getString reads them. replaceString repeatedly cuts out
 * the span that runs between two Localiz marker strings, looks it up, and replaces every copy of
 * it, so a looked-up value that holds further markers is expanded on a later pass.
 */
using UnityEngine;
using System.Collections.Generic;



public class RaceCommentaryReplace	: object
{
	//置き換え表
	Dictionary< string, string >	table;


	public	RaceCommentaryReplace ()
	{
		table	= new Dictionary< string, string >();
	}

	//KEYに該当するStringを取得
	public	string	getString( string key, bool worningFlag = true )
	{
		if( table.ContainsKey( key ) ){
			return table[key];
		}else{
			if( worningFlag ){
				UtilityFunction.errorLog( "[WORNING] RaceCommentary ReplaceTable getString -> " + key );
			}
			// A missing key yields an empty string, so the marker span is simply deleted from the
			// sentence.
			return string.Empty;
		}
	}
	//KEYにStringを登録
	public	void	setKey( string key, string value )
	{
		// Empty keys or values are only logged, and they are still stored.
		if( string.IsNullOrEmpty(key) || string.IsNullOrEmpty(value) ){
			Debug.Log("[Debug]RaceCommnentaryRaplace::setKey, key: " +key +", value: " +value);
		}
		// A duplicate key overwrites the earlier entry, so the last registration wins.
		if( table.ContainsKey( key ) ){
			//上書き
			table[key] = value;
		}else{
			//追加
			table.Add( key, value );
		}
	}

	//置き換えフォマットが含まれた文章を置き換えます
	public	string	replaceString( string source )
	{
		string before	= source;
		if( string.IsNullOrEmpty(before) ){
			Debug.Log("[Debug]replaceString source: "+before);
		}
		bool hasMarker	= true;
		int passesLeft		= 100;
		// At most 101 passes; an unknown key becomes empty so the loop moves on, and passesLeft
		// falling below zero means the cap was hit.
		while ( hasMarker && passesLeft >= 0 ){
			if( source.Contains( Localiz.str[615] ) ){
				int seek	= source.IndexOf( Localiz.str[616] );
				int end		= source.IndexOf( Localiz.str[617] );
				// The key includes both delimiter characters: with seek 4 and end 9 the length is
				// 6, covering indices 4 to 9, so table keys must contain the delimiters to match.
				string key	= source.Substring( seek, end - seek + 1 );
				string replacement	= this.getString( key );
				source	= source.Replace( key , replacement );
				passesLeft --;
			}else{
				hasMarker = false;
			}
		}
		if( passesLeft < 0 ){
			UtilityFunction.errorLog("RaceCommentaryReplace ReplaceString safety over");
		}
		if( string.IsNullOrEmpty(before) ){
			Debug.Log("[Debug]replaceString replacement: "+source);
		}

		return source;
	}
}
