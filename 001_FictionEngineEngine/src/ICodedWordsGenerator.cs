namespace FictionEngine.Engine
{
	/// <summary>
	/// Makes the coded form of a coded word; the type is named by the setting "Coded Words Generator Type".
	/// </summary>
	public interface ICodedWordsGenerator
	{
		string Generate(string word);
	}
}
