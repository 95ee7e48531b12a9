namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// SEARCHPHRASE comes first, so it is 0 and the default of an uninitialised field. Members are
	/// numbered by position, so inserting a new one shifts every later value. That matters wherever
	/// these values are stored as integers.
	/// </summary>
	public enum SearchType
	{
		SEARCHPHRASE/**<Default, zalezi na nastaveni parseru*/ , 
		ALLWORDS /**<Hledat vsechna slova zadana v search clausi bez ohledu na poradi a vzdalenost (AND)*/, 
		EXACTPHRASE /**<Hledat sekvenci slov zadanou v search clausi v danem poradi ihned za sebou s nastavenim max 5 slov mezi*/, 
		ATLEASTWORD /**<Hledat nejake slovo ze vstupu (OR)*/, 
		NOTWORDS, 
		PREFIX, 
		PROXIMITY /**<Hledat sekvenci slov zadanou v search clausi v danem poradi ihned za sebou (NEAR)*/, 
		GENERATION /**<Generovat paralelni vyrazy ziskane osekanim kazdeho hledaneho slova o posledni znak. Funkcni pouze pro search na databazi IDXB*/, 
		GENERATION_THESAURUS /**<Generovat promenne osekanim kazdeho hledaneho slova o posledni znak a pripsim thesaurus varianty. Funkcni pouze pro search na databazi IDXB*/, 
		LIKE, 
		EQUAL, 
		SIMPLEPHRASE, 
		ATLEASTWORDWITHSTART /**<Hledat nejake slovo ze vstupu (OR), oslovo zada uzivatel konci *, ktera se nehleda*/, 
		ALLWORDSWITHSTART /**<Hledat vsechna slova zadana v search clausi (bez ohledu na poradi a vzdalenost (AND)), jedno slovo zada uzivatel konci *, ktera se nehleda*/, 
		ATLEASTWORDFORCONTAINS /**<Hledat nejake slovo ze vstupu (OR) pomoci CONTAINS, spolu s (OR)*/, 
		ALLWORDSFORCONTAINS /**<Hledat vsechna slova zadana v search clausi (bez ohledu na poradi a vzdalenost (AND)) pomoci CONTAINS, spolu s (AND)*/,
		PROXIMITYWORDS /**<Hledat slova v blizkosti (NEAR bez poradi)*/,
		ESCAPEDPHRASE /**<Fraze s escapovanymi znaky regularniho vyrazu, bez dalsiho rozkladu*/,

		// jmena techze druhu hledani v parseru obchodu (029)
		FunctionsOnly = SEARCHPHRASE,
		And = ALLWORDS,
		ExactPhrase = EXACTPHRASE,
		Or = ATLEASTWORD,
		NotOperator = NOTWORDS,
		Near = PROXIMITY,
		Inflectional = GENERATION,
		Accented = GENERATION_THESAURUS,
		Like = LIKE,
		Contains = SIMPLEPHRASE,
		OrWilcards = ATLEASTWORDWITHSTART,
		AND_Wilcars = ALLWORDSWITHSTART,
		ContainsOR = ATLEASTWORDFORCONTAINS,
		ContainsAND = ALLWORDSFORCONTAINS,
		Proximity = PROXIMITYWORDS,
		EnableEscBackSlashRegex = ESCAPEDPHRASE
	}
}
