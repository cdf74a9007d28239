-- The "none" row (id -1) of each table that a mapping's reference or the given SQL reaches with -1,
-- the value the code stores for a reference left empty: empty code and name, -1 in its own
-- references, defaults elsewhere. Loaded by db/create.sh after schema.sql.
INSERT INTO MBIZDIMENSIONVALUE (BIZDIMENSIONVALUEID, BIZDIMENSIONVALUENAME) VALUES (-1, 'NONE') ON CONFLICT DO NOTHING;
INSERT INTO MALLOCATIONTYPE (ALLOCATIONTYPEID) VALUES (-1) ON CONFLICT DO NOTHING;
