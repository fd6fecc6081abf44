DELETE FROM XL_CONFIGURATION WHERE APPLICATION = 'LU_<%= ModelOperation.Product.ModelPrefix %>_DATA_NAME';
INSERT INTO XL_CONFIGURATION (APPLICATION, PROPERTIES) VALUES ('LU_<%= ModelOperation.Product.ModelPrefix %>_DATA_NAME', '<%= DatabaseProperties.GetLogicalUnitByType("DATA").Name %>');
GO
