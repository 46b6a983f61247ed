/*
 * Parses a comma-separated commentary table into nested ArrayLists of state blocks, if blocks and
 * random blocks, where each random block holds text lines. A non-empty column 0, 1 or 2 opens a
 * new block at that level, column 3 holds the text, and the first line is skipped. readFile has to
 * fill the data before getString and getRandBlockCount can find anything. Both of them index the
 * nesting and give an empty result when an index is past what was parsed.
 */
using UnityEngine;
using System.Collections;


//実況テーブルの解析クラス
public class RaceCommentaryString	: object
{
	ArrayList	stringData	= new ArrayList();




	public	RaceCommentaryString()
	{

	}

	//CSVを解析
	public	void	readFile( TextAsset batText )
	{
		// \r\nを\nに
		string	temp		= System.Text.RegularExpressions.Regex.Replace(batText.text, @"\r\n", "\n");
		string[]	lines	= temp.Split(new char[] {'\n'});

		//先頭行が情報行なのでスキップ
		int	lineCounter		= 1;
		string[]	column		= null;
		// There are at most 16 state blocks, and at most 256 if, random or text entries per
		// parent. A state-level row with an empty column 0 stops parsing.
		for( int stateBlock = 0; stateBlock < 16; stateBlock++ ){
			column	= lines[ lineCounter ].Split( new char[] {','} );
			if( column[0].CompareTo(string.Empty) != 0 ){
				//状態ブロック
				ArrayList	stateArray	= new ArrayList();
				stringData.Add( stateArray );
				
				for( int ifBlock = 0; ifBlock < 256; ifBlock++ ){
					if( column[1].CompareTo(string.Empty) != 0 )
					{
						//ifブロック
						ArrayList	ifArray		= new ArrayList();
						stateArray.Add( ifArray );
						
						for( int randBlock = 0; randBlock < 256; randBlock++ ){
							if( column[2].CompareTo(string.Empty) != 0 )
							{
								//ランダムブロック
								ArrayList	randArray	= new ArrayList();
								ifArray.Add( randArray );
								
								for( int textBlock = 0; textBlock < 256; textBlock++ ){
									//テキスト所得
									randArray.Add( column[3] );
									
									//次の行をチェック
									// Past the last line, as after a last row with no newline, the
									// row reads as empty and ends the parse.
									column	= ( lineCounter + 1 < lines.Length ? lines[ lineCounter + 1 ] : string.Empty ).Split( new char[] {','} );
									if( 3 < column.Length && column[2].CompareTo(string.Empty) != 0 ){
										//次の行がランダムブロックなのでbreak
										break;
									}
									// Too few columns (no text in column 3): every counter jumps
									// to 9999 so all loops end at once.
									if( column.Length < 4 ){
										//列数不足エラーの為強制break
										textBlock	= 9999;
										randBlock	= 9999;
										ifBlock		= 9999;
										stateBlock	= 9999;
									}
									lineCounter ++;
								}
								// When control arrives here after a normal text step, lineCounter
								// already points at the row now held in column.
								if( 3 < column.Length && column[1].CompareTo(string.Empty) != 0 ){
									//次の行がifブロックなのでbreak
									break;
								}
							}
							lineCounter ++;
						}
						if( 3 < column.Length && column[0].CompareTo(string.Empty) != 0 ){
							//次の行が状態ブロックなのでbreak
							break;
						}
					}
					lineCounter ++;
				}
			}else{
				break;
			}
			lineCounter	++;
		}
	}

	//データを取得
	public	ArrayList	getString( int state, int ifBlock, int randBlock )
	{
		// The texts are copied into a new list, so callers get their own copy rather than the
		// parsed data.
		ArrayList	retArray	= new ArrayList();

		if( state < stringData.Count ){
			ArrayList	stateArray	= (ArrayList)stringData[ state ];
			if( ifBlock < stateArray.Count ){
				ArrayList	ifArray		= (ArrayList)stateArray[ ifBlock ];
				if( randBlock < ifArray.Count ){
					ArrayList	randArray	= (ArrayList)ifArray[ randBlock ];
					for( int i = 0; i < randArray.Count; i ++ ){
						retArray.Add( (string)randArray[i] );
					}
				}
			}
		}

		//データがなかったら仮文字列を入れる
		if( retArray.Count == 0 ){
			retArray.Add( string.Empty );
			UtilityFunction.errorLog( "RaceCommentaryString getString index over" );
		}

		return retArray;
	}

	//ランダムブロックの数を取得
	public	int	getRandBlockCount( int state, int ifBlock )
	{
		// When the state or if index is past what readFile parsed, the method returns 0, which
		// means there are no random blocks to choose from.
		int	count	= 0;
		if( state < stringData.Count ){
			//状態ブロックが要求以上の場合0
			ArrayList	stateArray	= (ArrayList)stringData[ state ];
			if( ifBlock < stateArray.Count ){
				//ifブロックが要求以上の場合0
				ArrayList	ifArray		= (ArrayList)stateArray[ ifBlock ];
				count	= ifArray.Count;
			}
		}
		return count;
	}

}
