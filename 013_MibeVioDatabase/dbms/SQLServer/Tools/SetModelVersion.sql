DELETE FROM XL_CONFIGURATION WHERE APPLICATION = '<%= ModelOperation.ModelTag %>';
INSERT INTO XL_CONFIGURATION (APPLICATION, PROPERTIES) VALUES ('<%= ModelOperation.ModelTag %>', '<%= ModelOperation.Version %>');
GO
