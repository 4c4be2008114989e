# Builds the admin site, serves it and tests it (README.md).
DB = src/App_Data/site.db

build: src/bin/FredCK.FCKeditorV2.dll $(DB)

src/bin/FredCK.FCKeditorV2.dll: stubs/FCKeditor.cs
	mkdir -p src/bin
	mcs -target:library -r:System.Web -out:$@ $<

$(DB):
	sqlite3 $@ < src/App_Data/schema.sql

start: build
	sh conf/start.sh src 8080 9000

test: build
	/usr/bin/python3 -m pytest -q tests

.PHONY: build start test
