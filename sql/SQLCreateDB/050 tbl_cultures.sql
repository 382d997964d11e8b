CREATE TABLE tbl_cultures
(
  culture text,
  replaceculture text,
  sourcefileid integer,
  sourcefilelanguage text,
  sourcefilecolumnindex integer,
  codepage integer,
  mappingcodepage integer,
  compression boolean DEFAULT false
);
