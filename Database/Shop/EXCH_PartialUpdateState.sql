-- Parts of an object changed and sent to the shop server apart from the object itself: the time the part last changed
-- and the time it was last sent (ISObject.datChangedOn and datServerUpdating hold the same for the whole object).
-- 114's catalogue widget counts a product as unsent when a part of it changed after that part and the product were
-- last sent.
CREATE TABLE ISObjectPartialUpdateState (
	intIDISObject int NOT NULL,
	datChangedOn datetime NULL,
	datServerUpdating datetime NULL
)
GO
CREATE INDEX IX_ISObjectPartialUpdateState_ISObject ON ISObjectPartialUpdateState (intIDISObject)
GO
