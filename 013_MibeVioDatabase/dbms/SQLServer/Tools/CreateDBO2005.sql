-- The owner account of the database (DBO): every right on it
CREATE USER IF NOT EXISTS '<%= DBO.Name %>'@'%' IDENTIFIED BY '<%= DBO.Password %>';
GRANT ALL PRIVILEGES ON `<%= DatabaseProperties.InitialCatalog %>`.* TO '<%= DBO.Name %>'@'%';
GO
