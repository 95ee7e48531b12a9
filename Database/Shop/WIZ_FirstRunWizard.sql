-- The shop's basic settings the Designer's first-run wizard (085) sets: the exchange rate of each currency to the root
-- currency (the root currency has 1; a rate of another root is cleared when the root changes).
ALTER TABLE Currency ADD decRootCurrencyExchangeRate float NULL
GO
