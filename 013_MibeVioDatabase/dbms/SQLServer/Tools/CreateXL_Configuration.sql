-- Configuration table of the models: their version (<PREFIX>_Modele) and their logical units (LU_<PREFIX>_<TYPE>_NAME)
CREATE TABLE IF NOT EXISTS XL_CONFIGURATION (APPLICATION VARCHAR(64) NOT NULL PRIMARY KEY, PROPERTIES VARCHAR(255));
GO
