-- The account of the users (XRT_USERS): reads and writes the data
CREATE USER IF NOT EXISTS '<%= User.Name %>'@'%' IDENTIFIED BY '<%= User.Password %>';
GRANT SELECT, INSERT, UPDATE, DELETE, EXECUTE ON `<%= DatabaseProperties.InitialCatalog %>`.* TO '<%= User.Name %>'@'%';
GO
