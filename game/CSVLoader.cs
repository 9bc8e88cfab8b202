/*
 * Loads a text asset from Resources under the CSV folder and splits it into lines. LoadMessage
 * adds the Message subfolder, so the name "japanmessage" loads CSV/Message/japanmessage.
 */
using UnityEngine;  
using System.IO;
using System.Collections.Generic;

public class CSVLoader  {

    private const string CSVRootPath     = "CSV/";//CSVがあるRootPath
    private const string MessageRootPath = "Message/";//メッセージのRootPath

	//メッセージのCSVをロードしてくる
	public static string[] LoadMessage(string fileName){
		return getCSVLines(MessageRootPath + fileName);
	}
	
	//Resources直下たどってCSVのTextDataをString化して1行ずつ配列に格納する
	/// <summary>
	/// CSVファイルを読み込む
	/// </summary>
	/// <param name="filePath">Resourceからの相対パス</param>
	public static string[] getCSVLines(string filePath){        

		//リソースから呼び出し
		TextAsset _csv = Resources.Load (CSVRootPath + filePath) as TextAsset;
		StringReader _reader = new StringReader (_csv.text);
		//1行ずつ格納
		string _line = null;
		List<string> linesArray = new List<string> ();
		string[] lines = null;

		//1行ずつ取得
		while ((_line = _reader.ReadLine()) != null) {
			linesArray.Add (_line);
		}

		// A file with no lines returns null rather than an empty array, so callers that read
		// Length need a non-empty file.
		if(linesArray.Count > 0){
				lines = linesArray.ToArray ();
        }
        return lines;
    }
}
