using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Helper class for writing/reading text files.
/// </summary>
public class TextFileHelper
{
	// Base save path
	private static readonly string textFileBasePath = Application.persistentDataPath;

	/// <summary>
	/// Retrieves text from a basic text file.
	/// </summary>
	/// <returns>Returns text from file.</returns>
	public static string ReadFile(string fileName)
	{
		// A null folder makes the path resolve directly under the persistent data path.
		return ReadFile(fileName, null);
	}

	/// <summary>
	/// Retrieves text from a text file inside a folder.
	/// </summary>
	/// <returns>Returns text from file.</returns>
	public static string ReadFile(string fileName, string folderName)
	{
		string text = null;

		string filePath = null;

		// Create the file path.
		if(string.IsNullOrEmpty(folderName))
		{
			// File is in the save path.
			filePath = Path.Combine(textFileBasePath, fileName);
		}
		else
		{		
			// File is in the folder path (which is in the save path).
			var folderPath = Path.Combine(textFileBasePath, folderName);
			filePath = Path.Combine(folderPath, fileName);
		}

		// Try reading the file.
		try
		{
			// Any failure, such as a missing file, results in a warning and a return of null, so
			// callers must handle null.
			text = File.ReadAllText(filePath);
		}
		catch(Exception ex)
		{
			if(ex != null)
			{
				Debug.LogWarning("TextFileHelper: ReadFile exception: " + ex.Message);
			}
			text = null;
		}

		return text;
	}

	/// <summary>
	/// Writes text to a basic text file.
	/// </summary>
	public static void WriteFile(string text, string fileName)
	{
		WriteFile(text, fileName, null);
	}

	/// <summary>
	/// Writes text to a text file inside a folder.
	/// </summary>
	public static void WriteFile(string text, string fileName, string folderName)
	{
		// An empty string is still written, creating an empty file, but null text or a missing
		// file name writes nothing.
		if(text == null || string.IsNullOrEmpty(fileName))
			return;

		string filePath = null;

		// Create the file path.
		if(string.IsNullOrEmpty(folderName))
		{
			// File is in the save path.
			filePath = Path.Combine(textFileBasePath, fileName);
		}
		else
		{
			// File is in the folder path (which is in the save path).
			var folderPath = Path.Combine(textFileBasePath, folderName);
			filePath = Path.Combine(folderPath, fileName);

			// Only the folder is created here, one level under the persistent data path. Write
			// errors such as permission problems are not caught and reach the caller.
			if(!Directory.Exists(folderPath))
			{
				Directory.CreateDirectory(folderPath);
			}
		}

		// WriteAllText replaces any existing content in the file.
		File.WriteAllText(filePath, text);
	}
}
