-- Tables, views and functions that the jobs' SQL and the NHibernate mappings need (PostgreSQL).
-- Loaded by .ci/run into a fresh database; identifiers are unquoted, as the given SQL names them.

CREATE TABLE MCOLOR (
    COLORID   INTEGER PRIMARY KEY,
    COLORCODE VARCHAR(50) NOT NULL,
    COLORNAME VARCHAR(200)
);

-- Auto-numbers: the last number handed out for each key (GetNumber reserves blocks after it).
CREATE TABLE MAUTONUMBER (
    KEYNAME    VARCHAR(100) PRIMARY KEY,
    LASTNUMBER INTEGER NOT NULL
);
